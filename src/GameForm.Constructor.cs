/*
 * Holds part of the game form's state: a 4 by 4 integer array, touch-camera vectors and a two-slot
 * scratch array. The constructor passes 2 to the base form and keeps the app data, canvas and form
 * manager instances that GetInstance returns.
 */
using main;

namespace form
{
	public partial class GameForm : MyFormBase
	{
		public int select_ = -1;

		internal int[][] TDownPo = java.util.JTool.MakeArray<int[][]>(new int[] { 4, 4 });

		internal bririlin.unity.m3d4.util3d.Vector3D touchCameraSpeed_ = new bririlin.unity.m3d4.util3d.Vector3D();

		internal bririlin.unity.m3d4.util3d.Vector3D touchCameraDecimal_ = new bririlin.unity.m3d4.util3d.Vector3D();

		internal bririlin.unity.util.FastVector touchCameraPoint_ = new bririlin.unity.util.FastVector();

		private int[] getScaleRange_tmp = new int[2];

		public GameForm() : base(2)
		{
			this.apdat_ = AppData.GetInstance();
			this.canvas_ = bririlin.unity.ui.Canvas.GetInstance();
			this.formMan_ = FormManager.GetInstance();
		}
	}
}
