/*
 * Builds the event end-select DTO by combining the user's current event motedo from SessionManager
 * with the required motedo and the image names from the response. The background images are fixed
 * names. The header and bonus banners come from the response, and the helpers append the file
 * extension when it is missing.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public class EventEndSelectDao : AbstractVFHttpConnectDicDao<EventEndSelectDto> {
	public EventEndSelectDao(System.Action<EventEndSelectDto> callback) : base(callback) { }

	protected override IVFCgi Cgi {
		get { return WebCgi.EventEndSelect; }
	}

	private enum JsonKey {
		happy_require_event_motedo,
		header_banner_image_file_name,
		bonus_request_banner_list,
		image_file_name,
	}

	protected override EventEndSelectDto GetResult(VFJsonDictionary result) {
		if( result.Count == 0 ) {
			return null;
		}

		var dto = new EventEndSelectDto();

		// 現在のイベントモテ度
		dto.CurrentEventMotedo = SessionManager.UserStatus.EventMotedoScore;

		// 必要なイベントモテ度
		dto.HappyRequireEventMotedo = result.GetInt( JsonKey.happy_require_event_motedo, 0 );

		// バナー画像
		dto.HeaderBannerImage = GetDlTexture( result, JsonKey.header_banner_image_file_name );

		// CreateDlTexture turns "bg_event_common" into "bg_event_common.png".
		dto.BackgroundImage = CreateDlTexture( "bg_event_common" );
		dto.GoodBodyImage = CreateDlTexture( "bg_event_endselect_good" );
		dto.HappyBodyImage = CreateDlTexture( "bg_event_endselect_happy" );

		// ボーナスストーリー解放までのバナー画像
		var bonusRequestBanner = result.GetJsonDic( JsonKey.bonus_request_banner_list );

		dto.BonusRequestBannerImageList = new List<IVFTexture>();

		// A missing banner list leaves an empty list. Entries with an empty file name are skipped
		// because CreateJpegDlTexture returns null for them.
		if( bonusRequestBanner!=null ) {
			foreach( string key in bonusRequestBanner.SortedKeys ) {
				DlTexture image = CreateJpegDlTexture( bonusRequestBanner.GetJsonDic( key ).GetString( JsonKey.image_file_name, string.Empty ) );
				
				if( image != null ) {
					dto.BonusRequestBannerImageList.Add( image );
				}
			}
		}

		return dto;
	}

	/// <summary>
	/// Returns null for an empty name, so HeaderBannerImage can be null.
	/// </summary>
	private DlTexture GetDlTexture( VFJsonDictionary result,JsonKey key) {
		string file_name = result.GetString( key, string.Empty );

		if (!string.IsNullOrEmpty(file_name)) {
			return CreateDlTexture(file_name);
		}

		return null;
	}

	private DlTexture CreateDlTexture(string filename) {
		// Uses Contains rather than an ending check, so ".png" anywhere in the name counts as
		// already having the extension.
		return new DlTexture(filename.Contains(".png") ? filename : filename + ".png");
	}

	private DlTexture CreateJpegDlTexture( string filename ) {
		if( !string.IsNullOrEmpty( filename ) ) {
			return new DlTexture(filename.Contains(".jpg") ? filename : filename + ".jpg");
		}
		return null;
	}
}
