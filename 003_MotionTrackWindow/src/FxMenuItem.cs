/*
 * A WPF menu entry that carries what its click handler needs: a fixed numeric id, an action type
 * that starts as None, and optionally the video event, or the effect plus extra data, that it
 * refers to.
 */
using System;
using System.Windows.Controls;
using ScriptPortal.Vegas;

namespace MotionTrackWindow {
    internal class FxMenuItem : MenuItem {

        internal enum EventAction {
            None,
            AddMask,
            ProcessEvent,
            ProcessEffect,
            ProcessParameter
        }

        /// <summary>
        /// An AddFX tag, an OFXParameter or a file path; callers test it with is/as or Equals.
        /// </summary>
        internal object Data { get; set; }
        internal Effect FX { get; set; }
        internal VideoEvent Event { get; set; }
        internal bool PresentAtCursor { get; set; }

        /// <summary>
        /// Set only by the constructors and fixed afterwards.
        /// </summary>
        internal int Id { get; private set; }
        internal EventAction Type { get; set; }

        internal FxMenuItem(int id, string name) {
            this.Id = id;
            this.Header = name;
            this.Type = EventAction.None;
        }

        /// <summary>
        /// Used for event entries; PresentAtCursor stores the flag the caller passes in.
        /// </summary>
        internal FxMenuItem(int id, string name, VideoEvent evnt, bool isPresent) : this(id, name) {
            this.Event = evnt;
            this.PresentAtCursor = isPresent;
        }

        /// <summary>
        /// Data defaults to null, so an effect entry created without a tag, parameter or path
        /// leaves it empty.
        /// </summary>
        internal FxMenuItem(int id, string name, Effect fx, object data = null) : this(id, name) {
            this.FX = fx;
            this.Data = data;
        }

    }
}
