/*
 * Builds the love story list as a three-level tree. GetTabData walks episode_type_list, then each
 * type's episode_list, then each episode's chapter_list, turns every entry into a DTO through the
 * three Create methods and links children into their parent's list. A level whose dictionary is
 * missing, or an entry that is not a dictionary, is skipped rather than failing, so a broken reply
 * gives a shorter tree. Along the way it gathers each type's header and episode images into one
 * texture list on the type DTO, keyed by its EpisodeTypeId. Optional file names become DlTexture
 * objects only when non-empty.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// StoryMapラブ
/// </summary>
public class StoryMapLoveDao : AbstractStoryMapDao<IList<StoryMapLoveEpisodeTypeDto>> {
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public StoryMapLoveDao(Action<StoryMapDto<IList<StoryMapLoveEpisodeTypeDto>>> callback)
		: base(callback) { }

	/// <summary>CGI</summary>
	protected override IVFCgi Cgi { get { return WebCgi.StoryMapLove; } }

	/// <summary>
	/// result取得
	/// </summary>
	protected override IList<StoryMapLoveEpisodeTypeDto> GetTabData(VFJsonDictionary result) {

		//----------EpisodeTypeListのDTO作成-----------------------------------------
		IList<StoryMapLoveEpisodeTypeDto> LoveEpisodeTypeList = new List<StoryMapLoveEpisodeTypeDto>();
		// With no episode_type_list the caller gets an empty list, not null.
		VFJsonDictionary dic_LoveEpisodeTypeList = result.GetJsonDic(JsonKey.episode_type_list);
		if (dic_LoveEpisodeTypeList == null) {
			return LoveEpisodeTypeList;
		}

		//EpisodeTypeの数だけGoをリストに積む
		foreach (string key_dic_LoveEpisodeType in dic_LoveEpisodeTypeList.Keys) {
			VFJsonDictionary json_loveEpisodeType = dic_LoveEpisodeTypeList.GetJsonDic(key_dic_LoveEpisodeType);
			if (json_loveEpisodeType == null) {//ダメな情報が来ていたら、リストに積まない
				continue;
			}

			//StoryMap情報を入れるデータを用意(reqestと同様に Key=EpisodeTypeId、Value=EpisodeType単位で持つ)
			StoryMapLoveEpisodeTypeDto loveEpisodeTypeDto = CreateStoryMapLoveEpisodeTypeDto(json_loveEpisodeType);

			//----------EpisodeListのDTO作成-----------------------------------------
			VFJsonDictionary dic_LoveEpisodeList = json_loveEpisodeType.GetJsonDic(JsonKey.episode_list);

			//当該EpisodeTypeにひもづくEpisodeListをEpisodeTypeDtoに入れるデータを用意
			IList<StoryMapLoveEpisodeDto> loveEpisodeDtoList = new List<StoryMapLoveEpisodeDto>();

			//イメージファイル用にlistを作成
			List<IVFTexture> imageList = new List<IVFTexture>();

			//EpisodeTypeの数だけGoをリストに積む
			if (dic_LoveEpisodeList != null) {
				foreach (string key_dic_LoveEpisode in dic_LoveEpisodeList.Keys) {
					VFJsonDictionary json_loveEpisode = dic_LoveEpisodeList.GetJsonDic(key_dic_LoveEpisode);
					if (json_loveEpisode == null) {//ダメな情報が来ていたら、リストに積まない
						continue;
					}

					// Each episode is added to the list before its images and chapters are
					// handled, and its ChapterDtoList is filled at the end of this iteration.
					StoryMapLoveEpisodeDto loveEpisodeDto = CreateStoryMapLoveEpisodeDto(json_loveEpisode);//DTO作成
					loveEpisodeDtoList.Add(loveEpisodeDto);//EpisodeListのDtoへ入れる

					//イメージデータ情報取得
					if (loveEpisodeDto.HeaderFileName != null) {
						// Textures are built from the DlTexture's FileName and point at the
						// persistent download directory on the image server. Header comes before
						// episode image, so a type with episodes E1 and E2 gets E1 header, E1
						// image, E2 header, E2 image when all are present.
						imageList.Add(new VFTexture(loveEpisodeDto.HeaderFileName.FileName, VFDownloadDirectory.Persistent, SrcServer.Image));
					}
					// Each image is added only when its header_file_name or image_file_name is
					// present. When either is empty, CreateStoryMapLoveEpisodeDto leaves that
					// DlTexture unassigned.
					if (loveEpisodeDto.ImageFileName != null) {
						// The same imageList object is stored under
						// DlTextureImageList[EpisodeTypeId] after every episode, so that entry
						// ends up holding the images of all episodes of the type. A type with no
						// episode entries gets no entry there.
						imageList.Add(new VFTexture(loveEpisodeDto.ImageFileName.FileName, VFDownloadDirectory.Persistent, SrcServer.Image));
					}
					//EpisodeTypeDtoにイメージ情報をいれる
					loveEpisodeTypeDto.DlTextureImageList[loveEpisodeTypeDto.EpisodeTypeId] = imageList;

					//----------ChapterListのDTO作成-----------------------------------------
					VFJsonDictionary dic_LoveChapterList = json_loveEpisode.GetJsonDic(JsonKey.chapter_list);

					//当該EpisodeにひもづくchapterをEpisodeDtoに入れるデータを用意
					IList<StoryMapLoveChapterDto> loveChapterDtoList = new List<StoryMapLoveChapterDto>();

					// A missing chapter_list still leaves the episode with an empty, non-null
					// ChapterDtoList.
					if (dic_LoveChapterList != null) {
						foreach (string key_dic_LoveChapterDto in dic_LoveChapterList.Keys) {
							VFJsonDictionary json_loveChapter = dic_LoveChapterList.GetJsonDic(key_dic_LoveChapterDto);
							if (json_loveChapter == null) {//ダメな情報が来ていたら、リストに積まない
								continue;
							}
							// Chapters are only copied, and no textures are collected for them
							// here, unlike episodes.
							StoryMapLoveChapterDto loveChapterDto = CreateStoryMapLoveChapterDto(json_loveChapter);
							loveChapterDtoList.Add(loveChapterDto);//ChapterDtoを積む
						}
					}
					loveEpisodeDto.ChapterDtoList = loveChapterDtoList;
					//----------ChapterListのDTO作成 end-----------------------------------------
				}
			}
			// This is set even when episode_list is missing, so every type has a non-null,
			// possibly empty EpisodeDtoList.
			loveEpisodeTypeDto.EpisodeDtoList = loveEpisodeDtoList;
			//----------EpisodeListのDTO作成 end-----------------------------------------

			//EpisodeTypeListのDtoへ作成したEpisodeTypeDtoをいれる
			LoveEpisodeTypeList.Add(loveEpisodeTypeDto);

		}

		return LoveEpisodeTypeList;
	}

	/// <summary>
	/// StoryMapラブエピソードタイプデータ作成
	/// </summary>
	private StoryMapLoveEpisodeTypeDto CreateStoryMapLoveEpisodeTypeDto(VFJsonDictionary json) {

		// Reads the ID, name and release flag. The two character icons, one for released and one
		// for unreleased display, are set only when their names are non-empty, and otherwise keep
		// their defaults.
		StoryMapLoveEpisodeTypeDto loveEpisodeTypeDto = new StoryMapLoveEpisodeTypeDto();
		loveEpisodeTypeDto.EpisodeTypeId	= json.GetInt(JsonKey.m_episode_type_id);
		loveEpisodeTypeDto.EpisodeName		= json.GetString(JsonKey.name);
		loveEpisodeTypeDto.ReleaseFlag		= json.GetBool(JsonKey.release_flag);

		// The released and unreleased icons are independent, so a type may have either, both or
		// neither.
		string charaIconFileName = json.GetString(JsonKey.chara_icon_file_name);//リリース時のラブ画面に表示されるキャラのサムネファイル
		if (!string.IsNullOrEmpty(charaIconFileName)) {
			loveEpisodeTypeDto.ReleasedFileName = new DlTexture(charaIconFileName);
		}

		string unreleasedcharaIconFileName = json.GetString(JsonKey.unreleased_chara_icon_file_name);//未リリース時のラブ画面に表示されるキャラのサムネファイル
		if (!string.IsNullOrEmpty(unreleasedcharaIconFileName)) {
			loveEpisodeTypeDto.UnreleasedFileName = new DlTexture(unreleasedcharaIconFileName);
		}

		return loveEpisodeTypeDto;
	}

	/// <summary>
	/// StoryMapラブエピソードデータ作成
	/// </summary>
	private StoryMapLoveEpisodeDto CreateStoryMapLoveEpisodeDto(VFJsonDictionary json) {

		// Copies the IDs, the purchase flag, the coin price and the name, then makes a DlTexture
		// for each of the eight optional image names that is non-empty.
		StoryMapLoveEpisodeDto loveEpisodeDto = new StoryMapLoveEpisodeDto();
		loveEpisodeDto.EpisodeId		= json.GetInt(JsonKey.m_episode_id);			//EpisodeID取得
		loveEpisodeDto.EpisodeTypeId	= json.GetInt(JsonKey.m_episode_type_id);		//EpisodeTypeId取得
		loveEpisodeDto.EpisodeRateId	= json.GetInt(JsonKey.m_episode_rate_id);		//EpisodeRateId取得
		loveEpisodeDto.PurchaseFlag		= json.GetBool(JsonKey.purchase_flag);			//購入済みフラグ取得
		// Price comes from coin_count, the coin cost of buying the episode.
		loveEpisodeDto.Price			= json.GetInt(JsonKey.coin_count);				//値段取得
		loveEpisodeDto.Name				= json.GetString(JsonKey.name);					//タイトル取得

		string headerFileName = json.GetString(JsonKey.header_file_name);				//ラブ画面下部に表示されるヘッダー画像のファイル名
		if (!string.IsNullOrEmpty(headerFileName)) {
			loveEpisodeDto.HeaderFileName = new DlTexture(headerFileName);
		}

		string imageFileName = json.GetString(JsonKey.image_file_name);					//ラブ画面上部に表示されるエピソード画像のファイル名
		if (!string.IsNullOrEmpty(imageFileName)) {
			loveEpisodeDto.ImageFileName = new DlTexture(imageFileName);
		}

		// The buttons for free reading, paid reading, the short description and the chapter, album
		// and outline links follow the same rule: an absent or empty name leaves the property
		// unset.
		string freeReadButtonFileName = json.GetString(JsonKey.free_read_button_file_name);	//無料ボタンファイル名
		if (!string.IsNullOrEmpty(freeReadButtonFileName)) {
			loveEpisodeDto.FreeReadButtonFileName = new DlTexture(freeReadButtonFileName);
		}

		string payButtonFileName = json.GetString(JsonKey.pay_button_file_name);			//有料ボタンファイル名
		if (!string.IsNullOrEmpty(payButtonFileName)) {
			loveEpisodeDto.PayButtonFileName = new DlTexture(payButtonFileName);
		}

		string episodeDetailButtonFileName = json.GetString(JsonKey.episode_detail_button_file_name);	//簡易説明ボタンファイル名
		if (!string.IsNullOrEmpty(episodeDetailButtonFileName)) {
			loveEpisodeDto.EpisodeDetailButtonFileName = new DlTexture(episodeDetailButtonFileName);
		}

		string nameIconFileName = json.GetString(JsonKey.name_icon_file_name);			//背景ファイル名
		if (!string.IsNullOrEmpty(nameIconFileName)) {
			loveEpisodeDto.NameIconFileName = new DlTexture(nameIconFileName);
		}

		string chapterLinkButtonFileName = json.GetString(JsonKey.chapter_link_button_file_name);		//チャプターリンクボタンファイル名
		if (!string.IsNullOrEmpty(chapterLinkButtonFileName)) {
			loveEpisodeDto.ChapterLinkButtonFileName = new DlTexture(chapterLinkButtonFileName);
		}

		string albumLinkButtonFileName = json.GetString(JsonKey.album_link_button_file_name);			//アルバムリンクボタンファイル名
		if (!string.IsNullOrEmpty(albumLinkButtonFileName)) {
			loveEpisodeDto.AlbumLinkButtonFileName = new DlTexture(albumLinkButtonFileName);
		}

		string outlineLinkButtonFileName = json.GetString(JsonKey.outline_link_button_file_name);		//あらすじリンクボタンファイル名
		if (!string.IsNullOrEmpty(outlineLinkButtonFileName)) {
			loveEpisodeDto.OutlineLinkButtonFileName = new DlTexture(outlineLinkButtonFileName);
		}

		return loveEpisodeDto;
	}

	/// <summary>
	/// StoryMapラブチャプターデータ作成
	/// </summary>
	private StoryMapLoveChapterDto CreateStoryMapLoveChapterDto(VFJsonDictionary json) {

		// A chapter is copied flat. Its episode ID is read again from the chapter entry itself
		// rather than taken from the enclosing episode. The normal, unreleased and cleared icon
		// names become DlTextures only when non-empty.
		StoryMapLoveChapterDto loveChapterDto = new StoryMapLoveChapterDto();
		loveChapterDto.ChapterId	= json.GetInt(JsonKey.m_chapter_id);			//ID取得
		loveChapterDto.Episodeid	= json.GetInt(JsonKey.m_episode_id);			//ID取得
		loveChapterDto.ChapterTypeId= json.GetInt(JsonKey.m_chapter_type_id);		//ID取得
		loveChapterDto.Name			= json.GetString(JsonKey.name);					//サブタイトル取得
		loveChapterDto.ChapterStatus= json.GetInt(JsonKey.chapter_status);			//ステータス取得
		loveChapterDto.OpeningStoryId =json.GetInt(JsonKey.first_m_story_id);		//最初のストーリID取得

		string iconFileName = json.GetString(JsonKey.icon_file_name);				//サムネアイコンファイル名
		if (!string.IsNullOrEmpty(iconFileName)) {
			loveChapterDto.IconFileName = new DlTexture(iconFileName);
		}

		string unreleasedIconFileName = json.GetString(JsonKey.unreleased_icon_file_name);//未リリース時サムネアイコンファイル名
		if (!string.IsNullOrEmpty(unreleasedIconFileName)) {
			loveChapterDto.UnreleasedIconFileName = new DlTexture(unreleasedIconFileName);
		}

		string clearIconFileName = json.GetString(JsonKey.clear_icon_file_name);			//クリア時のサムネアイコンファイル名
		if (!string.IsNullOrEmpty(clearIconFileName)) {
			loveChapterDto.ClearIconFileName = new DlTexture(clearIconFileName);
		}

		return loveChapterDto;
	}

	/// <summary>P_LOVE_STORY_LISTレスポンス</summary>
	private enum JsonKey {
		// =========================ラブストーリー=========================
		episode_type_list,						// 作品リストを持つ辞書
		/// <summary>
		/// Each member is passed directly to the JSON lookups. name, m_episode_type_id and
		/// m_episode_id are read at more than one level of the tree.
		/// </summary>
		m_episode_type_id,						// ID
		name,									// 作品名
		release_flag,							// リリース済みフラグ
		chara_icon_file_name,					// 登場キャラのサムネイル画像
		unreleased_chara_icon_file_name,		// 未リリース時の登場キャラのサムネイル画像
		// =========================エピソード=========================
		episode_list,							// エピソードのリストを持つ辞書
		m_episode_id,							// ID
		m_episode_rate_id,						// プランID
		purchase_flag,							// 購入済みフラグ
		available_flag,							// 利用可能フラグ
		coin_count,								// エピソード購入時に必要なコイン数
		header_file_name,						// ヘッダー画像のファイル名
		image_file_name,						// エピソード画像のファイル名
		outline_file_name,						// (使用しない)
		free_read_button_file_name,				// 無料ボタンファイル名
		pay_button_file_name,					// 有料ボタンファイル名
		episode_detail_button_file_name,		// 簡易説明ボタン
		name_icon_file_name,					// 背景ファイル名
		chapter_link_button_file_name,			// チャプターへ遷移するリンクボタンのファイル名
		album_link_button_file_name,			// アルバムへ遷移するリンクボタンのファイル名
		outline_link_button_file_name,			// あらすじへ遷移するリンクボタンのファイル名
		// ==========================チャプター=========================
		chapter_list,							// チャプターのリストを持つ辞書
		m_chapter_id,							// ID
		m_chapter_type_id,						// チャプターの種別ID
		chapter_status,							// チャプターの状態
		first_m_story_id,						// 最初に読むストーリーのID
		icon_file_name,							// サムネアイコンファイル名
		unreleased_icon_file_name,				// 未リリース時のチャプターのサムネイル画像
		clear_icon_file_name,					// クリア時のチャプターのサムネイル画像
	}
}
