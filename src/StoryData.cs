using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Kept as lists so JsonUtility can write them into the profile; lookups scan by exact name.
/// </summary>
[Serializable]
public class StoryData
{
    public List<StringObject> stringObjects = new List<StringObject>();
    public List<IntObject> intObjects = new List<IntObject>();
    public List<FloatObject> floatObjects = new List<FloatObject>();
    public List<BoolObject> boolObjects = new List<BoolObject>();

    /// <summary>
    /// Get the BoolObject with the given name, and return its value. If an existing value does not exist, return the default value, or false if theres no default value provided.
    /// </summary>
    public bool GetBool(string name, bool defaultValue = false)
    {
        // The count check only returns early; an empty list still gives defaultValue.
        if (boolObjects.Count > 0)
        {
            var foundBoolObject = boolObjects.FirstOrDefault(s => s.name == name);
            if (foundBoolObject == null)
            {
                return defaultValue;
            }

            return foundBoolObject.value;
        }

        return defaultValue;
    }

    /// <summary>
    /// Sets the corresponding bool with the given name using the given value. If one doesn't exist, it is created.
    /// </summary>
    public void SetBool(string name, bool value)
    {
        if (boolObjects.Count > 0)
        {
            var foundBoolObject = boolObjects.FirstOrDefault(s => s.name == name);
            if (foundBoolObject != null)
            {
                foundBoolObject.value = value;
                return;
            }
        }

        boolObjects.Add(new BoolObject { name = name, value = value });
    }
}
