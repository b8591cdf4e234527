/*
 * Named bool entry kept in StoryData's boolObjects list.
 */
using System;

[Serializable]
public class BoolObject : StoryObject<bool>
{
}
