/*
 * Plain data holder with no logic: a public Guid field, an integer, a nullable timestamp, a flag,
 * and a property of the same type the importer uses for each created thought.
 */
using System;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;

namespace WelreLio._xxxxx_xx____x__xx_x_x_.____xx_x__x_xx_x__xxx___.__x______xxxx_x_x_xx__xx
{
	public class _x_____xx__xxx____xx_x_
	{
		public Guid _____xxxxxxxxx__x_____x_;

		public int ____xx_x_x_xx___xx__ { get; set; }
		public _x_xx__x__x____x_x_x_x _xx___xx_xx_x_xxxx_x_x_x { get; set; }
		public DateTime? ___xx____x_x_x___x___x_x { get; set; }
		public bool _x__x__x_x__x__x____xxxx { get; set; }
	}
}
