// Stand-in for Unity's Standard Assets CrossPlatformInput: the touch buttons press and release
// named virtual buttons, and the scripts ask whether one is held.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static readonly HashSet<string> held = new HashSet<string> ();

		public static bool GetButton (string name)
		{
			return held.Contains (name);
		}

		public static void SetButtonDown (string name)
		{
			held.Add (name);
		}

		public static void SetButtonUp (string name)
		{
			held.Remove (name);
		}
	}
}
