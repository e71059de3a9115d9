/*
 * Pairs a worker-thread action with a UI-thread action as one step; the operational task skips
 * whichever is null.
 */
using System;

namespace LANNEZO.Core {
	public class VFAsyncTaskProcess {
		// Public Properties
		public Action MainProcess { get; set; }

		public Action RunOnUiThread { get; set; }

		// Constructors
		public VFAsyncTaskProcess (Action mainProcess = null, Action runOnUiThread = null) {
			MainProcess = mainProcess;
			RunOnUiThread = runOnUiThread;
		}
	}
}
