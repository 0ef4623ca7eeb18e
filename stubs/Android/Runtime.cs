// Stand-in for Xamarin.Android's runtime glue (Android.Runtime): handle ownership, the generated
// enum attributes, and the resource id hook the app's designer class calls.
using System;

namespace Android.Runtime
{
	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
		TransferGlobalRef = 2,
	}

	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property)]
	public class GeneratedEnumAttribute : Attribute
	{
	}

	public static class ResourceIdManager
	{
		static bool updated;

		/// <summary>Calls the app's generated Resource.UpdateIdValues once, as Xamarin.Android does.</summary>
		public static void UpdateIdValues()
		{
			if (updated)
				return;
			updated = true;
			Android.Content.Res.Resources.ResourceClass?.GetMethod("UpdateIdValues")?.Invoke(null, null);
		}
	}
}
