/*
 * Named value of any type; the concrete subclasses fill StoryData's lists.
 */
using System;

[Serializable]
public class StoryObject<T>
{
    public string name;
    public T value;
}
