/*
 * Pairs the shared story map flags with one tab's data of type T.
 */
using UnityEngine;

public class StoryMapDto<T>
{
	public StoryMapDto() {}

    public StoryMapCommonDto CommonDto { get; set; }
    public T TabDataContainer { get; set; }
}
