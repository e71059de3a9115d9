/*
 * Shows the loading indicator, runs a StillSaveTask for Still, and reports success through
 * Callback, hiding the indicator once it finishes.
 */
using System;

using UnityEngine;

using LANNEZO.Core;

public class StillSaveController : MonoBehaviour {
	// Public Properties
	public ResourceStill Still { get; set; }

	public Action<bool> Callback { get; set; }

	// Private Fields
	private bool IsFinish;

	// Start is called before the first frame update
	private void Start () {
		try {
			VFLoadingIndicator.Show ();
			Save ();

		} catch (Exception e) {
			Debug.LogException (e);
			// A failure while starting still reports false, so the caller always gets an answer.
			Finish (false);
		}
	}

	public bool IsDestroy () {
		return IsFinish;
	}

	private void Save () {
		var task = new StillSaveTask (Still, (still, result) => {
			Finish (result);

		}, (operation, retryCount, exception) => {
			// The count is already incremented before the delegate runs, so counts 1 to 5 retry
			// and the sixth failure ends the task as a failure.
			if (retryCount <= 5) {
				operation.Retry ();

			} else {
				operation.Finish ();
			}
		});

		task.Execute ();
	}

	private void Finish (bool result) {
		IsFinish = true;
		VFLoadingIndicator.Hide ();

		if (Callback != null) {
			Callback (result);
		}
	}
}
