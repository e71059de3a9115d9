/*
 * Site builder whose loading indicator is one shared short-loading panel builder.
 */
using UnityEngine;

using LANNEZO.Core;

public class DoubtBuilder : AbstractVFSiteBuilder {

	public DoubtBuilder() {
	}

	private static readonly IVFPanelBuilder _LoadingIndicator = ShortLoadingBuildHelper.CreatePanelBuilder();
	public override IVFPanelBuilder LoadingIndicator {
		get {
			return _LoadingIndicator;
		}
	}

}
