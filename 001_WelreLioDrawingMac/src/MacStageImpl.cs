/*
 * Defines a desktop stage that draws through MacGraphics and reports itself as not mobile, with
 * zero font padding.
 */
namespace WelreLio.Drawing.Mac
{
	public class MacStageImpl : WelreLio.Graphics.Stage
	{
		public MacStageImpl()
			: base(new MacGraphics())
		{
		}

		public override bool IsMobile
		{
			get { return false; }
		}

		public override float FontPadding
		{
			get { return 0.0f; }
		}
	}
}
