// Stand-in for the host's scripting API: the effect chains of events and media, effects and the
// plug-in tree. A plug-in node carries the definitions (name and type) of its OFX parameters;
// every effect made from the node gets its own parameters from them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace ScriptPortal.Vegas
{
    public class Effects : IEnumerable<Effect>
    {
        readonly List<Effect> effects = new List<Effect>();

        internal Effects(VideoEvent trackEvent)
        {
            Event = trackEvent;
        }

        /// <summary>The event whose chain this is; null for a media's own effects.</summary>
        internal VideoEvent Event { get; }

        public int Count
        {
            get { return effects.Count; }
        }

        public Effect this[int index]
        {
            get { return effects[index]; }
        }

        /// <summary>Makes an effect of the plug-in and appends it to the chain.</summary>
        public Effect AddEffect(PlugInNode plugIn)
        {
            Effect effect = new Effect(plugIn);
            Add(effect);
            return effect;
        }

        public void Add(Effect effect)
        {
            effect.Owner = this;
            effects.Add(effect);
        }

        public bool Remove(Effect effect)
        {
            if (!effects.Remove(effect))
                return false;
            effect.Owner = null;
            return true;
        }

        internal int IndexOf(Effect effect)
        {
            return effects.IndexOf(effect);
        }

        public IEnumerator<Effect> GetEnumerator()
        {
            return effects.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Effect
    {
        public Effect(PlugInNode plugIn)
        {
            if (plugIn == null)
                throw new ArgumentNullException(nameof(plugIn));
            PlugIn = plugIn;
            OFXEffect = new OFXEffect(this);
        }

        public PlugInNode PlugIn { get; }
        public OFXEffect OFXEffect { get; }
        internal Effects Owner { get; set; }

        public int Index
        {
            get { return Owner == null ? -1 : Owner.IndexOf(this); }
        }

        public bool ApplyBeforePanCrop { get; set; }

        /// <summary>Keeps the effect's on-screen overlay shown although its dialog is not open.</summary>
        public bool ForceShowingOverlayInteract { get; set; }

        /// <summary>True while the overlay is forced on, or while this is the effect the host selected on a selected event.</summary>
        public bool ActiveInteract
        {
            get
            {
                return ForceShowingOverlayInteract || (Owner != null && Owner.Event != null && Owner.Event.Selected
                    && Vegas.COM != null && Vegas.COM.SelectedEventFxId == Index);
            }
        }
    }

    public class PlugInNode
    {
        readonly List<PlugInNode> children = new List<PlugInNode>();

        public PlugInNode(string name, string uniqueID)
        {
            Name = name;
            UniqueID = uniqueID;
        }

        public string Name { get; }
        public string UniqueID { get; }

        public readonly List<OFXParameterDefinition> ParameterDefinitions = new List<OFXParameterDefinition>();

        /// <summary>What the plug-in does when one of its effect's parameters reports a change.</summary>
        public Action<OFXEffect, OFXParameter> ParameterChangedHandler;

        public PlugInNode AddChild(PlugInNode child)
        {
            children.Add(child);
            return child;
        }

        /// <summary>Adds a parameter definition and returns the node, so definitions chain.</summary>
        public PlugInNode Define(string name, OFXParameterType type, object defaultValue = null, params string[] choices)
        {
            ParameterDefinitions.Add(new OFXParameterDefinition(name, type, defaultValue, choices));
            return this;
        }

        /// <summary>This node or the first node below it with the id; null when there is none.</summary>
        public PlugInNode FindChildByUniqueID(string uniqueID)
        {
            if (UniqueID == uniqueID)
                return this;
            foreach (PlugInNode child in children)
            {
                PlugInNode found = child.FindChildByUniqueID(uniqueID);
                if (found != null)
                    return found;
            }
            return null;
        }
    }

    public class OFXParameterDefinition
    {
        public OFXParameterDefinition(string name, OFXParameterType type, object defaultValue, string[] choices)
        {
            Name = name;
            Label = name;
            Type = type;
            Default = defaultValue;
            Choices = choices ?? new string[0];
        }

        public string Name { get; }
        public string Label { get; set; }
        public string ParentName { get; set; }
        public OFXParameterType Type { get; }
        public object Default { get; }
        public string[] Choices { get; }
    }
}
