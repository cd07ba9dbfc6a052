// Stand-in for the host's scripting API: the media pool, media and their streams. A media file
// gets an audio stream when its extension is an audio format, else a video stream; its length
// is read from a RIFF/WAVE header and is zero for anything the stand-in cannot decode.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ScriptPortal.Vegas
{
    public class MediaPool : IEnumerable<Media>
    {
        static readonly string[] audioExtensions = { ".wav", ".mp3", ".m4a", ".aac", ".ogg", ".flac", ".wma", ".aif", ".aiff" };
        readonly Dictionary<string, Media> media = new Dictionary<string, Media>(StringComparer.OrdinalIgnoreCase);

        internal MediaPool(Project project)
        {
        }

        public int Count
        {
            get { return media.Count; }
        }

        /// <summary>The media with this key string, or null.</summary>
        public Media this[string keyString]
        {
            get { return Find(keyString); }
        }

        public Media Find(string path)
        {
            Media found;
            return path != null && media.TryGetValue(path, out found) ? found : null;
        }

        public Media AddMedia(string path)
        {
            Media found = Find(path);
            if (found != null)
                return found;
            bool isAudio = audioExtensions.Contains(Path.GetExtension(path).ToLowerInvariant());
            found = new Media(path, ReadWaveLength(path), isAudio);
            media[path] = found;
            return found;
        }

        static Timecode ReadWaveLength(string path)
        {
            try
            {
                using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
                {
                    if (Encoding.ASCII.GetString(reader.ReadBytes(4)) != "RIFF")
                        return new Timecode();
                    reader.ReadInt32();
                    if (Encoding.ASCII.GetString(reader.ReadBytes(4)) != "WAVE")
                        return new Timecode();
                    int bytesPerSecond = 0;
                    while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
                    {
                        string chunk = Encoding.ASCII.GetString(reader.ReadBytes(4));
                        uint size = reader.ReadUInt32();
                        // A length comes only from a WAVE file whose fmt chunk precedes its data
                        // chunk. For example, a byte rate of 176400 and a data chunk of 352800
                        // bytes give 352800 × 1000 / 176400 = 2000 ms. The host measures files of
                        // every format it opens.
                        if (chunk == "data" && bytesPerSecond > 0)
                            return Timecode.FromMilliseconds(size * 1000.0 / bytesPerSecond);
                        long next = reader.BaseStream.Position + size + (size & 1);
                        if (chunk == "fmt ")
                        {
                            reader.ReadBytes(8);
                            bytesPerSecond = reader.ReadInt32();
                        }
                        reader.BaseStream.Position = next;
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            return new Timecode();
        }

        public IEnumerator<Media> GetEnumerator()
        {
            return media.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Media
    {
        readonly List<MediaStream> streams = new List<MediaStream>();

        internal Media(string path, Timecode length, bool isAudio)
        {
            FilePath = path;
            Length = length;
            Effects = new Effects(null);
            streams.Add(isAudio ? (MediaStream)new AudioStream(this) : new VideoStream(this));
        }

        public string FilePath { get; }

        public string KeyString
        {
            get { return FilePath; }
        }

        public Timecode Length { get; }
        public CustomDataContainer CustomData { get; } = new CustomDataContainer();

        /// <summary>The media's own video effects.</summary>
        public Effects Effects { get; }

        /// <summary>The generator effect of generated media; null for file media.</summary>
        public Effect Generator { get; internal set; }

        public bool IsGenerated()
        {
            return Generator != null;
        }

        public AudioStream GetAudioStreamByIndex(int index)
        {
            return streams.OfType<AudioStream>().ElementAtOrDefault(index);
        }

        public VideoStream GetVideoStreamByIndex(int index)
        {
            return streams.OfType<VideoStream>().ElementAtOrDefault(index);
        }
    }

    public abstract class MediaStream
    {
        protected MediaStream(Media parent)
        {
            Parent = parent;
        }

        public Media Parent { get; }
    }

    public class AudioStream : MediaStream
    {
        internal AudioStream(Media parent) : base(parent)
        {
        }
    }

    public class VideoStream : MediaStream
    {
        internal VideoStream(Media parent) : base(parent)
        {
        }
    }
}
