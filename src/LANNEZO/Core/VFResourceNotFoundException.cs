/*
 * Exception carrying the resource that could not be found; its constructor logs the resource path,
 * or a notice when the resource is null.
 */
namespace LANNEZO.Core
{
	public class VFResourceNotFoundException : AbstractVFException
	{
		public IVFResource Resource { get; private set; }

		public VFResourceNotFoundException(IVFResource resource)
		{
			Resource = resource;
			if (resource == null)
			    VFDebug.LogError("Resource is null");
			else
			    VFDebug.LogError("Resource not found : ", resource.Path);
		}
	}
}
