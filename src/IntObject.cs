/*
 * Named int entry kept in StoryData's intObjects list.
 */
using System;

[Serializable]
public class IntObject : StoryObject<int>
{
}
