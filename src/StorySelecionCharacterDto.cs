/*
 * Holds data for a character-selection question: a question string, a heroine texture, two fade-in
 * image names kept as strings, and a list of choices. Each choice carries two integer ids, three
 * textures, a Score and a SortNumber; no logic runs here.
 */
using System.Collections.Generic;
using LANNEZO.Core;
public class StorySelectionCharaDto
{
	public string Question
	{
		get;
		set;
	}

	public IVFTexture HeroineImageFileName
	{
		get;
		set;
	}
	public string FadeInImageFileNameTop
	{
		get;
		set;
	}
	public string FadeInImageFileNameBottom
	{
		get;
		set;
	}
	public IList<StorySelectionCharaChoiceDto> SelectionCharaChoiceDtoList
	{
		get;
		set;
	}
}

public class StorySelectionCharaChoiceDto
{

	public int SelectionCharaChoiceId
	{
		get;
		set;
	}

	public int SelectionCharaId
	{
		get;
		set;
	}

	public IVFTexture ImageFileName
	{
		get;
		set;
	}

	public IVFTexture SuspicionImageFileName
	{
		get;
		set;
	}

	public IVFTexture IconFileName
	{
		get;
		set;
	}

	public int Score
	{
		get;
		set;
	}

	public int SortNumber
	{
		get;
		set;
	}
}
