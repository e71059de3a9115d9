/*
 * Extends the download steps with Android gallery handling. A storage check comes first, and the
 * album steps come after the base steps. In those album steps, the existing album row is deleted,
 * the file is rewritten from bytes captured beforehand if it is gone, and a new album row is
 * inserted. Each UI step runs as WaitUiThread on the worker, which blocks until the paired Android
 * action on the UI thread sets IsUiThreadFinish. Any Operation.Finish marks the save as failed.
 */
using System;
using System.Collections.Generic;
using System.IO;

using UnityEngine;

using LANNEZO.Core;

public class StillSaveTask : VFDownloadDao {
	// Const FIelds
	private const string ImageMimeType = "image/jpeg";

	// Private Fields
	private ResourceStill Still;
	/// <summary>
	/// Set by every Operation.Finish call, whether from the storage check or from an error delegate
	/// giving up; the callback receives its negation.
	/// </summary>
	private bool IsFailure;
	private bool IsUiThreadFinish;

	private byte[] StillBytes;

	private Action<IVFResource, bool> CallbackMethod;

	// Constructors
	public StillSaveTask (ResourceStill still, Action<IVFResource, bool> callback, Action<VFAsyncTaskOperation, int, Exception> errorDelegate)
	: base (still, callback, errorDelegate, false, false, 0) {
		Still = still;
		CallbackMethod = callback;

		// FinishAndMove does not touch this flag, so only Finish counts as failure.
		Operation.Finish += delegate {
			IsFailure = true;
		};
	}

	// Protected Properties
	protected override IList<VFAsyncTaskProcess> ProcessList {
		get {
			var processes = base.ProcessList;

			// Inserted at index 0 so an unmounted storage ends the task before any download or
			// file work.
			processes.Insert (0, new VFAsyncTaskProcess (WaitUiThread, CheckExternalStorageAccess));
			processes.Add (new VFAsyncTaskProcess (WaitUiThread, DeleteFromDeviceAlbum));
			processes.Add (new VFAsyncTaskProcess (ResaveStill));
			processes.Add (new VFAsyncTaskProcess (WaitUiThread, InsertToDeviceAlbum));

			return processes;
		}
	}

	// OverrideMethods
	protected override void OnPostProcesses (bool canGoNext) {
		if (CallbackMethod != null) {
			// Reports !IsFailure whatever canGoNext is.
			CallbackMethod (Still, !IsFailure);
		}
	}

	// Private Methods
	private void ResaveStill () {
		// Writes only when the file is missing, using bytes read before the album delete.
		if (! Still.IsExist) {
			using (var stream = File.Create (Still.PathWithExtention)) {
				stream.Write (StillBytes, 0, StillBytes.Length);
			}
		}
	}

	private void WaitUiThread () {
		// Reset before publishing so a true left by an earlier step cannot end this wait at once.
		IsUiThreadFinish = false;
		// If the UI action throws, this PublishProgress rethrows the error, so the spin below is
		// skipped and the error path retries the step.
		PublishProgress ();

		while (! IsUiThreadFinish) {
			System.Threading.Thread.Sleep (50);
		}
	}

	private void CheckExternalStorageAccess () {
		using (var environment = new AndroidJavaClass ("android.os.Environment")) {
			var state = environment.CallStatic<string> ("getExternalStorageState");
			var mounted = environment.GetStatic<string> ("MEDIA_MOUNTED");

			// Ending the operation here also sets IsFailure and makes the worker stop after this
			// step.
			if (state != mounted) {
				Operation.Finish ();
			}
		}

		// Set even when storage is not mounted, so the worker's wait ends.
		IsUiThreadFinish = true;
	}

	private void DeleteFromDeviceAlbum () {
		// Captured before the album row is deleted so ResaveStill can rewrite the file if it has
		// gone.
		StillBytes = Still.Bytes;

		var unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		var activity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		var appContext = activity.Call<AndroidJavaObject> ("getApplicationContext");
		var contentResolver = appContext.Call<AndroidJavaObject> ("getContentResolver");
		var mediaColumn = new AndroidJavaClass ("android.provider.MediaStore$MediaColumns");
		var saveFile = new AndroidJavaObject ("java.io.File", Still.PathWithExtention);
		var imageMedia = new AndroidJavaClass ("android.provider.MediaStore$Images$Media");
		var imageMediaContent = imageMedia.GetStatic<AndroidJavaObject> ("EXTERNAL_CONTENT_URI");
		// Selection on the DATA column; the ? is bound to the file path in the argument array.
		var where = mediaColumn.GetStatic<string> ("DATA") + " = ?";

		// The returned row count is ignored, so deleting zero rows is not an error.
		contentResolver.Call<int> ("delete", imageMediaContent, where, new string[] { Still.PathWithExtention });

		unityClass.Dispose();
		activity.Dispose();
		appContext.Dispose();
		contentResolver.Dispose();
		mediaColumn.Dispose();
		saveFile.Dispose();
		imageMedia.Dispose();
		imageMediaContent.Dispose();
		

		IsUiThreadFinish = true;
	}

	private void InsertToDeviceAlbum () {
		var unityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		var activity = unityClass.GetStatic<AndroidJavaObject> ("currentActivity");
		var appContext = activity.Call<AndroidJavaObject> ("getApplicationContext");
		var contentResolver = appContext.Call<AndroidJavaObject> ("getContentResolver");
		// Initial capacity 7 matches the seven put calls below.
		var contentValue = new AndroidJavaObject ("android.content.ContentValues", 7);
		var mediaColumn = new AndroidJavaClass ("android.provider.MediaStore$MediaColumns");
		var imageColumn = new AndroidJavaClass ("android.provider.MediaStore$Images$ImageColumns");
		var imageMedia = new AndroidJavaClass ("android.provider.MediaStore$Images$Media");
		// GetUnixTime returns milliseconds since the epoch, boxed as java.lang.Long for
		// DATE_TAKEN.
		var unixTime = new AndroidJavaObject ("java.lang.Long", TimeUtil.GetUnixTime ());
		var orientation = new AndroidJavaObject ("java.lang.Integer", 0);
		var byteCount = new AndroidJavaObject ("java.lang.Integer", Still.Bytes.Length);
		var imageMediaContent = imageMedia.GetStatic<AndroidJavaObject> ("EXTERNAL_CONTENT_URI");

		// TITLE is the file name with its extension removed; DISPLAY_NAME keeps it.
		contentValue.Call ("put", mediaColumn.GetStatic<string> ("TITLE"), VFStringUtil.CutExtention (Still.FileName));
		contentValue.Call ("put", mediaColumn.GetStatic<string> ("DISPLAY_NAME"), Still.FileName);
		contentValue.Call ("put", imageColumn.GetStatic<string> ("DATE_TAKEN"), unixTime);
		contentValue.Call ("put", mediaColumn.GetStatic<string> ("MIME_TYPE"), ImageMimeType);
		contentValue.Call ("put", imageColumn.GetStatic<string> ("ORIENTATION"), orientation);
		contentValue.Call ("put", mediaColumn.GetStatic<string> ("DATA"), Still.PathWithExtention);
		contentValue.Call ("put", mediaColumn.GetStatic<string> ("SIZE"), byteCount);

		var deviceAlbum = contentResolver.Call<AndroidJavaObject> ("insert", imageMediaContent, contentValue);

		unityClass.Dispose();
		activity.Dispose();
		appContext.Dispose();
		contentResolver.Dispose();
		contentValue.Dispose();
		mediaColumn.Dispose();
		imageColumn.Dispose();
		imageMedia.Dispose();
		unixTime.Dispose();
		orientation.Dispose();
		byteCount.Dispose();
		imageMediaContent.Dispose();
		deviceAlbum.Dispose();

		IsUiThreadFinish = true;
	}
}
