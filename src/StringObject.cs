/*
 * Named string entry kept in StoryData's stringObjects list.
 */
using System;

[Serializable]
public class StringObject : StoryObject<string>
{
}
