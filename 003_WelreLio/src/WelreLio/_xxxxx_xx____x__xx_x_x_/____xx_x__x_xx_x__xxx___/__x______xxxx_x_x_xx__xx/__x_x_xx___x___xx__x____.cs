/*
 * Plain data holder with no logic: a public Guid field, several integer properties, a nullable
 * timestamp and one property typed from the imported namespace. Any rules about these values live
 * in the code that fills it.
 */
using System;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;

namespace WelreLio._xxxxx_xx____x__xx_x_x_.____xx_x__x_xx_x__xxx___.__x______xxxx_x_x_xx__xx
{
	public class __x_x_xx___x___xx__x____
	{
		public Guid ______xxxxxxxxxx_xxx__xx;

		public int __x_x____xx__x___xxx_x__ { get; set; }
		public int __xxx__xxx_xx_x___xx_x_x { get; set; }
		public int ___xxx_xx_xx____xx_xx_x_ { get; set; }
		public _xxxxxx____x_x__x__xxxxx __xxxxx____xx__x_xx___ { get; set; }
		public DateTime? _x____x____x_xx__x_xx_x_ { get; set; }
		public int __xxxxx__xxx_xx_xx_x_xxx { get; set; }
		public int __x__x__xx_x_x__x___x_x { get; set; }
		public int _x_xxxxxx____x_x_x_x_x__ { get; set; }
	}
}
