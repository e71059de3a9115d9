/*
 * Scene whose Init only builds the transfer-info registration-end popup.
 */
using UnityEngine;

using LANNEZO.Core;
using LANNEZO.Sqlite;

public class TransferInfoRegEndScene : AbstractVFScene {
	public TransferInfoRegEndScene() {}

	public override void Init() {
		TransferInfoRegEndPopUpBuildHelper.CreatePopup();
	}
}
