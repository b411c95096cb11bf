/*
 * Plain data holder with an integer, a Guid, a property typed from the imported namespace, a
 * nullable timestamp and a string. It has no behaviour, so all meaning comes from its callers.
 */
using System;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;

namespace WelreLio._xxxxx_xx____x__xx_x_x_.____xx_x__x_xx_x__xxx___.__x______xxxx_x_x_xx__xx
{
	public class _x_xx_xx____x_x___x_xxx
	{
		public int __x__x__xx___x_____xxx { get; set; }
		public Guid ___x__xxxxxxxxxxx___x___ { get; set; }
		public _xx_x___x_______xxx__ _xxx__xxx__xx___x_xxx_x_ { get; set; }
		public DateTime? _x______xx_____xx____x_ { get; set; }
		public string __x_xx__x__x_x_xxxx__x { get; set; }
	}
}
