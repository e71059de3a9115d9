/*
 * Fixed site configuration: non-debug, Actual environment, a 480x854 base layout fitted by aspect
 * ratio, English, and gray hover, pressed and disabled button colors. Sound flags are read live
 * from user preferences and session data. Outgoing connection data is encoded, and downloads are
 * unzipped as zip only.
 */
using UnityEngine;

using LANNEZO.Core;

using System;
using System.Collections.Generic;

public class DoubtConfig : AbstractVFSiteConfig {

	public DoubtConfig() {
	}

	public override bool IsDebug {
		get {
            // When this is the config that VFSettingManager.Config returns, IsDebug false together
            // with the Actual environment makes AdjustSettings.AdjustSendEnvironment resolve to
            // Production.
            return false;
        }
	}

	public override VFEnvironment Environment {
		get {
            return VFEnvironment.Actual;
        }
	}

	public override VFNavigationBarVisiblity NavigationBarStatus {
		get {
			return VFNavigationBarVisiblity.LowProfile;
		}
	}

	public override IVFScene StartScene {
		get {
			return Scene.Logo;
		}
	}

	public override bool CanBgmPlay {
		get {
			// BGM plays only when the user's BGM preference is on and the session's file has not
			// switched BGM off. Either one alone disables it.
			return UserPrefs.BgmFlag && !SessionManager.OtokoFile.IsBgmOff;
		}
	}

	public override bool CanSePlay {
		get {
			return UserPrefs.SeFlag;
		}
	}

	public override IVFDisplayFitType Scale {
		get {
			return VFDisplayFitType.FitAspectRatio;
		}
	}

	public override IVFResourceFont DefaultFont {
		get {
			return ResourceFont.MainFont;
		}
	}

	public override Color? ButtonNormalColor {
		get {
			return null;
		}
	}

	public override Color? ButtonHoverColor {
		get {
			return Color.gray;
		}
	}

	public override Color? ButtonPressedColor {
		get {
			return Color.gray;
		}
	}

	public override Color? ButtonDisabledColor {
		get {
			return Color.gray;
		}
	}

	public override IVFLanguage Language {
		get {
			return VFLanguage.English;
		}
	}

	public override int BaseHeight {
		get {
			return 854;
		}
	}

	public override int BaseWidth {
		get {
			return 480;
		}
	}

	public override float ConnectTimeout {
		get {
			return 8f;
		}
	}

	public override int LabelMagnification {
		get {
			return 2;
		}
	}

	/// <summary>
	/// One encrypt instance is shared by every read of ConnectEncryptType.
	/// </summary>
	private static readonly IVFEncryptType DoubtEncrypt = new DoubtEncryptType();
	public override IVFEncryptType ConnectEncryptType {
		get {
			return DoubtEncrypt;
		}
	}

	private static readonly IList<IVFUnzipType> _DownloadUnzipTypeList = new List<IVFUnzipType> {VFUnzipType.Zip};
	public override IList<IVFUnzipType> DownloadUnzipTypeList {
		get {
			return _DownloadUnzipTypeList;
		}
	}

	/// <summary>
	/// Works one way only: Encrypt encodes outgoing strings, and Decrypt returns received strings
	/// unchanged.
	/// </summary>
	private class DoubtEncryptType : IVFEncryptType {
		public string Encrypt(string target) {
			return VFEncryptUtil.Encode(target);
		}

		public string Decrypt(string target) {
			return target;
		}
	}

}
