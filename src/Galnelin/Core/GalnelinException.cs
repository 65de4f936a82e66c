using System;

namespace Galnelin.Core
{
	/// <summary>
	/// A failure of the program's own rules, shown to the user with its message.
	/// </summary>
	public class GalnelinException : Exception
	{
		public GalnelinException(string psMensaje) : base(psMensaje)
		{
		}
	}
}
