/*
 * Parses HTTP response text as a JSON array and leaves the correctness check to the global setting
 * delegate.
 */
using System;

namespace LANNEZO.Core {
	public abstract class AbstractVFHttpConnectArrayDao<R> : AbstractVFHttpConnectDao<VFJsonArray, R> {
		// Constructors
		public AbstractVFHttpConnectArrayDao (Action<R> callback, Action<VFAsyncTaskOperation, int, Exception> errorDelegate = null) : base (callback, errorDelegate) {
		}

		// Override Methods
		protected sealed override VFJsonArray ConvertResult (string result) {
			// A null or empty body gives a null result instead of a parse attempt.
			if (string.IsNullOrEmpty (result)) {
				return null;
			}

			return new VFJsonArray (result);
		}

		protected sealed override bool CheckResultCorrect (VFJsonArray result, VFAsyncTaskOperation operation) {
			return VFSettingManager.Delegate.CheckArrayDaoResultCorrect (result, operation);
		}
	}
}
