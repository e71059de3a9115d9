/*
 * Holds the data for one otoko file entry: textures, messages, file and story identifiers, gain
 * state and setting and reset message strings. Its only logic is two write-only properties that
 * turn a name into a DlTexture.
 */
using LANNEZO.Core;

public class OtokoFileDto
{
	public OtokoFileDto(){}
	public IVFTexture OtokoFileThumbnail{ get; set; }
	public string OtokoFileThumbnailName{ get; set; }
	public string OtokoFileImageName{ get; set; }
	public int Rarity{ get; set; }
	public IVFMessage FileTitle{ get; set; }
	public int FileNumber{ get; set; }
	public string StillFileName{ get; set; }
	public IVFMessage CharacterComment{ get; set; }
	public IVFMessage GetConditionTitle{ get; set; }
	public IVFMessage GetConditionCaption{ get; set; }
	public IVFMessage HeroineComment{ get; set; }
	public int StoryId{ get; set; }
	public string VoiceFileName{ get; set; }
	/// <summary>
	/// Write-only: assigning a name builds a new DlTexture and overwrites
	/// CharacterCommentBaseTexture, so whichever of the two was set last wins.
	/// </summary>
	public string CharacterCommentImageName{ set{ CharacterCommentBaseTexture = new DlTexture(value);}}
	public IVFMessage CharacterCommentNameText{ get; set; }
	/// <summary>
	/// Same as above for HeroineCommentBaseTexture, which a later direct assignment also
	/// overwrites.
	/// </summary>
	public string HeroineCommentTextureName{ set{ HeroineCommentBaseTexture = new DlTexture(value);}}
	public bool IsGained { get;	set; }
	public long LastUpdate { get; set; }
	public int OtokoFileId { get; set;    }
	public IVFTexture CharacterCommentBaseTexture { get; set; }
	public IVFTexture CharacterCommentNameTexture    { get; set;}
	public IVFTexture HeroineCommentBaseTexture       { get; set; }
	public IVFTexture PopupBase{ get; set; }

	public string DoubtOneMypageSettingMessage { get; set; }
	public string DoubtOneMypageResetMessage { get; set; }
	public string DoubtTwoMypageSettingMessage { get; set; }
	public string DoubtTwoMypageResetMessage { get; set; }
	public string DoubtThreeMypageSettingMessage { get; set; }
	public string DoubtThreeMypageResetMessage { get; set; }


}
