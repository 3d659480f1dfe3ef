/*
 * Pairs a license return code with a possibly null URL.
 */
using System;

namespace ZenriDex.Licensing
{
	public class LicenseResult
	{
		public ZenriDex.DTO.LicenseResult ReturnCode { get; set; }
		public Uri Url { get; set; }
	}
}
