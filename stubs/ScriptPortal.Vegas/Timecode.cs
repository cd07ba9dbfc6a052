// Stand-in for the host's scripting API: Timecode, a point or span of project time. It counts
// nanoseconds; frames follow the project's frame rate (Project.Video.FrameRate).
using System;
using System.Globalization;

namespace ScriptPortal.Vegas
{
    public class Timecode : IComparable<Timecode>
    {
        /// <summary>
        /// In this stub, one rate is shared by every Timecode and every Project in the process.
        /// Setting any project's Video.FrameRate changes FromFrames and FrameCount for all of them.
        /// </summary>
        internal static double FrameRate = 30.0;

        public Timecode()
        {
        }

        Timecode(long nanos)
        {
            Nanos = nanos;
        }

        public long Nanos { get; }

        public static Timecode FromNanos(long nanos)
        {
            return new Timecode(nanos);
        }

        public static Timecode FromFrames(long frames)
        {
            return new Timecode((long)Math.Round(frames * 1e9 / FrameRate));
        }

        public static Timecode FromMilliseconds(double milliseconds)
        {
            return new Timecode((long)Math.Round(milliseconds * 1e6));
        }

        public long FrameCount
        {
            // The 1e-6 stops a rounding error from losing a frame. At 29.97 fps, FromFrames(100)
            // stores 3336670003 ns, and 3336670003 × 29.97 / 1e9 is 99.99999999, which floors to
            // 100 only with the added 1e-6.
            get { return (long)Math.Floor(Nanos * FrameRate / 1e9 + 1e-6); }
        }

        public double ToMilliseconds()
        {
            return Nanos / 1e6;
        }

        public static Timecode operator +(Timecode a, Timecode b)
        {
            return new Timecode(a.Nanos + b.Nanos);
        }

        public static Timecode operator -(Timecode a, Timecode b)
        {
            return new Timecode(a.Nanos - b.Nanos);
        }

        public static bool operator <(Timecode a, Timecode b) { return a.Nanos < b.Nanos; }
        public static bool operator >(Timecode a, Timecode b) { return a.Nanos > b.Nanos; }
        public static bool operator <=(Timecode a, Timecode b) { return a.Nanos <= b.Nanos; }
        public static bool operator >=(Timecode a, Timecode b) { return a.Nanos >= b.Nanos; }

        public static bool operator ==(Timecode a, Timecode b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(Timecode a, Timecode b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            Timecode other = obj as Timecode;
            return !ReferenceEquals(other, null) && other.Nanos == Nanos;
        }

        public override int GetHashCode()
        {
            return Nanos.GetHashCode();
        }

        public int CompareTo(Timecode other)
        {
            return Nanos.CompareTo(other.Nanos);
        }

        public override string ToString()
        {
            // TimeSpan ticks are 100 ns, so precision below that is dropped. "hh" shows only the
            // hours within a day, so 25 hours prints as 01:00:00.000, and a negative value gets a
            // leading minus.
            TimeSpan span = TimeSpan.FromTicks(Math.Abs(Nanos) / 100);
            return (Nanos < 0 ? "-" : "") + span.ToString(@"hh\:mm\:ss\.fff", CultureInfo.InvariantCulture);
        }
    }
}
