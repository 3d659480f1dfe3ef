/*
 * Exception with a fixed message for when the user's identity cannot be found while setting
 * ZenriDex to start with Windows.
 */
using System;

namespace ZenriDex
{
	[Serializable]
	public class IdentityNotFoundException : Exception
	{
		public IdentityNotFoundException()
			: base( "The user's identity could not be determined, and therefore ZenriDex could not be set to start with Windows." )
		{
		}
	}
}
