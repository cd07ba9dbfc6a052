// Stand-in for the host's scripting API: OFX effects, their typed parameters and keyframes.
// A parameter keeps a static value until it gets keyframes; then its value follows the
// keyframes (linear between keyframes for Double and Double2D, held for the other types), and
// Value reads and writes at the effect's current time. ParameterChanged hands the parameter to
// its plug-in (PlugInNode.ParameterChangedHandler); the plug-in's image processing is not part
// of the stand-in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace ScriptPortal.Vegas
{
    public enum OFXParameterType
    {
        Boolean,
        Integer,
        Double,
        Double2D,
        Integer2D,
        Choice,
        Custom,
        String,
    }

    public struct OFXDouble2D
    {
        public double X;
        public double Y;

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.######}, {1:0.######})", X, Y);
        }
    }

    public struct OFXInteger2D
    {
        public int X;
        public int Y;

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1})", X, Y);
        }
    }

    public class OFXChoice
    {
        public OFXChoice(int index, string name)
        {
            Index = index;
            Name = name;
        }

        public int Index { get; }
        public string Name { get; }

        public override string ToString()
        {
            return Index + " " + Name;
        }
    }

    public class OFXEffect
    {
        readonly List<OFXParameter> parameters = new List<OFXParameter>();

        internal OFXEffect(Effect effect)
        {
            Effect = effect;
            foreach (OFXParameterDefinition definition in effect.PlugIn.ParameterDefinitions)
                parameters.Add(Create(definition));
        }

        public Effect Effect { get; }

        public string Label
        {
            get { return Effect.PlugIn.Name; }
        }

        public IEnumerable<OFXParameter> Parameters
        {
            get { return parameters; }
        }

        public OFXParameter FindParameterByName(string name)
        {
            return parameters.FirstOrDefault(p => p.Name == name);
        }

        /// <summary>The effect-local time at the cursor: cursor minus the start of the effect's event.</summary>
        public Timecode CurrentTime
        {
            get { return Vegas.COM == null ? new Timecode() : Vegas.COM.Transport.CursorPosition - EventStart; }
            set { Vegas.COM.Transport.CursorPosition = value + EventStart; }
        }

        Timecode EventStart
        {
            get { return Effect.Owner != null && Effect.Owner.Event != null ? Effect.Owner.Event.Start : new Timecode(); }
        }

        public void AllParametersChanged()
        {
            foreach (OFXParameter parameter in parameters)
                RaiseParameterChanged(parameter);
        }

        internal void RaiseParameterChanged(OFXParameter parameter)
        {
            Effect.PlugIn.ParameterChangedHandler?.Invoke(this, parameter);
        }

        OFXParameter Create(OFXParameterDefinition d)
        {
            switch (d.Type)
            {
                case OFXParameterType.Boolean: return new OFXBooleanParameter(this, d);
                case OFXParameterType.Integer: return new OFXIntegerParameter(this, d);
                case OFXParameterType.Double: return new OFXDoubleParameter(this, d);
                case OFXParameterType.Double2D: return new OFXDouble2DParameter(this, d);
                case OFXParameterType.Integer2D: return new OFXInteger2DParameter(this, d);
                case OFXParameterType.Choice: return new OFXChoiceParameter(this, d);
                case OFXParameterType.Custom: return new OFXCustomParameter(this, d);
                default: return new OFXStringParameter(this, d);
            }
        }
    }

    public abstract class OFXParameter
    {
        internal OFXParameter(OFXEffect effect, OFXParameterDefinition definition)
        {
            Effect = effect;
            Name = definition.Name;
            Label = definition.Label;
            ParentName = definition.ParentName;
            ParameterType = definition.Type;
        }

        public OFXEffect Effect { get; }
        public string Name { get; }
        public string Label { get; }
        public string ParentName { get; }
        public OFXParameterType ParameterType { get; }
        public abstract bool IsAnimated { get; }

        /// <summary>True while the parameter has no keyframes and still holds its default value.</summary>
        public abstract bool IsDefault { get; }

        public void ParameterChanged()
        {
            ParameterChanged(false);
        }

        /// <summary>Reports the change to the plug-in; the stand-in's plug-ins always answer synchronously.</summary>
        public void ParameterChanged(bool synchronous)
        {
            Effect.RaiseParameterChanged(this);
        }
    }

    public class OFXKeyframe<T>
    {
        public Timecode Time { get; internal set; }
        public T Value { get; set; }
    }

    public class OFXBooleanKeyframe : OFXKeyframe<bool> { }
    public class OFXIntegerKeyframe : OFXKeyframe<int> { }
    public class OFXDoubleKeyframe : OFXKeyframe<double> { }
    public class OFXDouble2DKeyframe : OFXKeyframe<OFXDouble2D> { }
    public class OFXInteger2DKeyframe : OFXKeyframe<OFXInteger2D> { }
    public class OFXChoiceKeyframe : OFXKeyframe<OFXChoice> { }
    public class OFXCustomKeyframe : OFXKeyframe<string> { }
    public class OFXStringKeyframe : OFXKeyframe<string> { }

    public abstract class OFXParameter<T, K> : OFXParameter where K : OFXKeyframe<T>, new()
    {
        const long sameTimeNanos = 1000;
        T value;
        T defaultValue;

        internal OFXParameter(OFXEffect effect, OFXParameterDefinition definition) : base(effect, definition)
        {
            if (definition.Default is T)
                SetDefault((T)definition.Default);
        }

        /// <summary>Keyframes in time order.</summary>
        public List<K> Keyframes { get; } = new List<K>();

        public override bool IsAnimated
        {
            get { return Keyframes.Count > 0; }
        }

        public override bool IsDefault
        {
            get { return !IsAnimated && Equals(value, defaultValue); }
        }

        public T Value
        {
            get { return IsAnimated ? GetValueAtTime(Effect.CurrentTime) : value; }
            set
            {
                if (IsAnimated)
                    SetValueAtTime(Effect.CurrentTime, value);
                else
                    this.value = value;
            }
        }

        protected void SetDefault(T v)
        {
            value = defaultValue = v;
        }

        public T GetValueAtTime(Timecode time)
        {
            if (!IsAnimated)
                return value;
            int next = Keyframes.FindIndex(k => k.Time >= time);
            if (next < 0)
                return Keyframes[Keyframes.Count - 1].Value;
            if (next == 0 || Keyframes[next].Time == time)
                return Keyframes[next].Value;
            K a = Keyframes[next - 1], b = Keyframes[next];
            return Interpolate(a.Value, b.Value, (double)(time - a.Time).Nanos / (b.Time - a.Time).Nanos);
        }

        /// <summary>Sets the keyframe at the time, or inserts one there in time order.</summary>
        public void SetValueAtTime(Timecode time, T v)
        {
            K keyframe = Keyframes.FirstOrDefault(k => Math.Abs((k.Time - time).Nanos) < sameTimeNanos);
            if (keyframe == null)
            {
                keyframe = new K { Time = time };
                int next = Keyframes.FindIndex(k => k.Time > time);
                Keyframes.Insert(next < 0 ? Keyframes.Count : next, keyframe);
            }
            keyframe.Value = v;
        }

        protected virtual T Interpolate(T a, T b, double fraction)
        {
            return a;
        }

        public override string ToString()
        {
            StringBuilder text = new StringBuilder(Name);
            if (!IsAnimated)
                return text.Append(" = ").Append(Convert.ToString(value, CultureInfo.InvariantCulture)).ToString();
            text.Append(" keyframes:");
            foreach (K k in Keyframes)
                text.Append("\n    frame ").Append(k.Time.FrameCount).Append(": ").Append(Convert.ToString(k.Value, CultureInfo.InvariantCulture));
            return text.ToString();
        }
    }

    public class OFXBooleanParameter : OFXParameter<bool, OFXBooleanKeyframe>
    {
        internal OFXBooleanParameter(OFXEffect effect, OFXParameterDefinition definition) : base(effect, definition) { }
    }

    public class OFXIntegerParameter : OFXParameter<int, OFXIntegerKeyframe>
    {
        internal OFXIntegerParameter(OFXEffect effect, OFXParameterDefinition definition) : base(effect, definition) { }
    }

    public class OFXDoubleParameter : OFXParameter<double, OFXDoubleKeyframe>
    {
        internal OFXDoubleParameter(OFXEffect effect, OFXParameterDefinition definition) : base(effect, definition) { }

        protected override double Interpolate(double a, double b, double fraction)
        {
            return a + (b - a) * fraction;
        }
    }

    public class OFXDouble2DParameter : OFXParameter<OFXDouble2D, OFXDouble2DKeyframe>
    {
        internal OFXDouble2DParameter(OFXEffect effect, OFXParameterDefinition definition) : base(effect, definition) { }

        protected override OFXDouble2D Interpolate(OFXDouble2D a, OFXDouble2D b, double fraction)
        {
            return new OFXDouble2D { X = a.X + (b.X - a.X) * fraction, Y = a.Y + (b.Y - a.Y) * fraction };
        }
    }

    public class OFXInteger2DParameter : OFXParameter<OFXInteger2D, OFXInteger2DKeyframe>
    {
        internal OFXInteger2DParameter(OFXEffect effect, OFXParameterDefinition definition) : base(effect, definition) { }
    }

    public class OFXChoiceParameter : OFXParameter<OFXChoice, OFXChoiceKeyframe>
    {
        internal OFXChoiceParameter(OFXEffect effect, OFXParameterDefinition definition) : base(effect, definition)
        {
            Choices = definition.Choices.Select((name, i) => new OFXChoice(i, name)).ToArray();
            if (Choices.Length > 0)
                SetDefault(Choices[definition.Default is int ? (int)definition.Default : 0]);
        }

        public OFXChoice[] Choices { get; }
    }

    public class OFXCustomParameter : OFXParameter<string, OFXCustomKeyframe>
    {
        internal OFXCustomParameter(OFXEffect effect, OFXParameterDefinition definition) : base(effect, definition) { }
    }

    public class OFXStringParameter : OFXParameter<string, OFXStringKeyframe>
    {
        internal OFXStringParameter(OFXEffect effect, OFXParameterDefinition definition) : base(effect, definition) { }
    }
}
