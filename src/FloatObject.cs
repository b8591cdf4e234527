/*
 * Named float entry kept in StoryData's floatObjects list.
 */
using System;

[Serializable]
public class FloatObject : StoryObject<float>
{
}
