/*
 * Carries an action, its string arguments and a string return value.
 */
using System;

namespace LANNEZO.ExternalScene
{
	public class VFExternalProcessDto
	{
		public VFExternalProcessDto() { }

		public Action Process { get; set; }
		public string[] Args { get; set; }

		public string ReturnValue { get; set; }
	}
}
