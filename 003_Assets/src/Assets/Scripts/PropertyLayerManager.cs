/*
 * Keeps a set of named, prioritised values with countdown timers and reports which one is on top.
 * AddLayer inserts or replaces a layer by name and says whether it outranks the last known top.
 * Update counts every timer down, drops expired layers and flags when the top itself has expired.
 * GetTopLayer recomputes the top lazily when flagged. Higher layer numbers win, and on equal
 * numbers the most recently added layer wins.
 */
using UnityEngine;
using System.Collections.Generic;

class PropertyLayerManager<T>
{
    class PropertyLayer
    {
        public T value;
        public string name;
        public int layer;
        public float timer;
        public float startTime;

        /// <summary>
        /// Layer -1, stamped with the current time, serves as the starting point when GetTopLayer
        /// searches for the top.
        /// </summary>
        public PropertyLayer() : this(default(T), string.Empty, -1, 0f)
        {
        }

        public PropertyLayer(PropertyLayer other) : this(other.value, other.name, other.layer, other.timer)
        {
            startTime = other.startTime;
        }

        public PropertyLayer(T _value, string _name, int _layer, float _timer)
        {
            value = _value;
            name = _name;
            layer = _layer;
            timer = _timer;
            startTime = Time.time;
        }

        public bool IsUpperThan(PropertyLayer other)
        {
            // A null other counts as lower, so AddLayer reports a change whenever no top is
            // currently recorded.
            if (other == null) return true;
            return layer > other.layer || (layer == other.layer && startTime > other.startTime);
        }
    }

    PropertyLayer toplayer;
    public bool toplayerChanged;
    Dictionary<string, PropertyLayer> layers = new Dictionary<string, PropertyLayer>();

    public bool GetTopLayer(out T outvalue)
    {
        if (layers.Count == 0)
        {
            toplayerChanged = false;
            outvalue = default(T);
            return false;
        }
        if (toplayerChanged)
        {
            PropertyLayer top = new PropertyLayer();
            top.layer = -1;
            foreach (var item in layers)
            {
                PropertyLayer propLayer = item.Value;
                if (propLayer.IsUpperThan(top))
                {
                    top = propLayer;
                }
            }
            toplayer = top;
            toplayerChanged = false;
        }
        outvalue = toplayer.value;
        return true;
    }

    public bool HaveLayer(string name)
    {
        return layers.ContainsKey(name);
    }

    public bool GetLayer(string name, out T value)
    {
        if (!HaveLayer(name))
        {
            value = default(T);
            return false;
        }
        value = layers[name].value;
        return true;
    }

    public bool SetLayerTime(string name, float time)
    {
        if (!HaveLayer(name)) return false;
        layers[name].timer = time;
        return true;
    }

    public bool AddLayerTime(string name, float time)
    {
        if (!HaveLayer(name)) return false;
        layers[name].timer += time;
        return true;
    }

    public bool Update(float deltaTime)
    {
        List<string> removeList = new List<string>();
        foreach (var item in layers)
        {
            PropertyLayer propLayer = item.Value;
            propLayer.timer -= deltaTime;
            // A layer is removed only once its timer goes below zero. For example, a timer of 0.02
            // minus a deltaTime of 0.016 leaves 0.004, so the layer stays, and it is removed on
            // the next frame.
            if (propLayer.timer < 0f)
            {
                if (toplayer == propLayer)
                {
                    toplayerChanged = true;
                    toplayer = null;
                }
                removeList.Add(propLayer.name);
            }
        }
        // Removal happens after the loop because a Dictionary cannot be modified while it is being
        // enumerated.
        foreach (string name in removeList)
        {
            layers.Remove(name);
        }
        return toplayerChanged;
    }

    public bool AddLayer(T value, string name, int layer, float time)
    {
        PropertyLayer oldTop = null;
        if (toplayer != null)
        {
            // The old top is copied before the layer is edited. Re-adding under the same name
            // mutates that same object, so without the copy it would be compared with itself.
            oldTop = new PropertyLayer(toplayer);
        }
        PropertyLayer propLayer = null;
        if (HaveLayer(name))
        {
            propLayer = layers[name];
        }
        else
        {
            propLayer = new PropertyLayer();
        }
        layers[name] = propLayer;
        propLayer.value = value;
        propLayer.name = name;
        propLayer.layer = layer;
        propLayer.timer = time;
        propLayer.startTime = Time.time;
        toplayerChanged = propLayer.IsUpperThan(oldTop);
        return toplayerChanged;
    }
}
