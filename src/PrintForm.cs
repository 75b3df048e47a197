/*
 * Draws a debug overlay: a row of performance readouts and, from GameForm's static state,
 * inspection text for the selected resident, building or map cell. Init fixes a 240x260 screen and
 * mode 1, and Draw cycles the mode on each pulse of key 1, where mode 0 only paints a black strip.
 * Draw resets the shared pos_ cursor each frame and every DrawInfo call advances it, so readouts
 * lay out left to right on a tall screen or top to bottom otherwise. DrawNum renders each value as
 * text or as sprite digits from AppData, falling back to text when the sprite set is absent.
 */
using bririlin.unity.ui;
using java.lang;

namespace form
{
	public class PrintForm : MyFormBase
	{
		public PrintForm() : base(6)
		{
		}
		
		/// <summary>
		/// Caches the singletons Draw uses and fixes the layout; with screenHeight_ at 260,
		/// tallScreen in Draw and DrawInfo is true, so the horizontal readout row at y 240 is used.
		/// Must run before Draw, which dereferences canvas_ and runtime_.
		/// </summary>
		public override bool Init()
		{
			this.apdat_ = main.AppData.GetInstance();
			this.canvas_ = Canvas.GetInstance();
			this.runtime_ = global::java.lang.JRuntime.GetRuntime();
			this.screenWidth_ = 240;
			this.screenHeight_ = 260;
			// Mode 1 shows labels for the first 40 frames and numbers after; mode 2 keeps the
			// labels; mode 0 hides the readouts.
			this.mode_ = 1;
			return true;
		}
		
		// update
		public override bool Update()
		{
			return true;
		}

		public override void Draw(Graphics g)
		{
			if (this.canvas_.CheckKeyPulse(1))
			{
				// Cycles 0, 1, 2, 0 per key pulse; from 2, (2+1)%3 gives 0.
				this.mode_ = (this.mode_ + 1) % 3;
			}
			// Frame counter that DrawInfo compares with 40; it only grows, so labels give way to
			// values once.
			this.loop_++;
			// Reset every frame because each DrawInfo call moves pos_; without it the readouts
			// would drift further each frame.
			this.pos_[0] = 2;
			this.pos_[1] = 240;
			bool tallScreen = this.screenHeight_ > 240;
			if (!tallScreen)
			{
				// On a short screen the readouts stack vertically from y 24, 12 pixels apart.
				this.pos_[1] = 24;
			}
			int imageCount = global::bririlin.common.cfg.Config.drawImageCount_;
			if (tallScreen)
			{
				g.SetColor(255, 255, 255);
				if (this.mode_ == 0)
				{
					g.SetColor(0, 0, 0);
				}
				// 20-pixel strip behind the readout row: white normally, black in mode 0, which
				// then returns before drawing on it.
				g.FillRect(0f, this.pos_[1], this.screenWidth_, 20f);
			}
			if (this.mode_ == 0)
			{
				return;
			}
			FormManager formManager = FormManager.GetInstance();
			int fps = formManager.GetFps();
			this.DrawInfo(g, fps, this.pos_, 21, Graphics.GetColorOfRGB(0, 0, 0), false, "FPS");
			if (tallScreen)
			{
				// Free heap divided by 1024; this and the next two readouts appear only on the
				// tall screen.
				this.DrawInfo(g, this.runtime_.FreeMemory() / 1024L, this.pos_, 42, Graphics.GetColorOfRGB(0, 0, 0), false, "HEAP");
			}
			if (tallScreen)
			{
				this.DrawInfo(g, imageCount, this.pos_, 28, Graphics.GetColorOfRGB(0, 0, 255), false, "icnt");
			}
			if (tallScreen)
			{
				// Passed with percent set, so DrawNum shows the quotient with two decimals, e.g.
				// 1234 as 12.34.
				this.DrawInfo(g, global::bririlin.common.cfg.Config.createImageArea_ / 57600, this.pos_, 49, Graphics.GetColorOfRGB(255, 0, 0), true, "imake");
			}
			// drawMSec_ and updateMSec_ are public statics this class only reads; the shown values
			// are whatever other code last stored.
			this.DrawInfo(g, PrintForm.drawMSec_, this.pos_, 21, Graphics.GetColorOfRGB(0, 255, 255), false, "drw");
			this.DrawInfo(g, PrintForm.updateMSec_, this.pos_, 21, Graphics.GetColorOfRGB(128, 128, 128), false, "upd");
			GameForm.DebugEmulator = 1;
			if (GameForm.DebugEmulator == 1) {
				// The clip is widened 24 pixels above and below the display so the strips at y -24
				// and y DisplayY can be drawn; it is restored at the end.
				g.SetClip(0, -24, GameForm.DisplayX, GameForm.DisplayY + 24 + 24);

				if (GameForm.DM_On[0]==1) {
					g.SetColor(255,0,0);
					for (int i=0;i < GameForm.HumanMax;i++) {
						// One row per resident, stacked upward from the bottom in 14-pixel steps:
						// resident i at DisplayY-14*i-12.
						g.DrawString(""+i+" "+GameForm.ZyuminName[GameForm.HumanZyumin[i]], 1, GameForm.DisplayY-14*i-12);
						// Extra fields at x 80 only for residents with at least one path point.
						if (GameForm.HumanPMax[i]>=1) {
							g.DrawString("" + GameForm.HumanMode[i] + " " + GameForm.HumanStop[i] + " " + GameForm.HumanTime[i] + " " + GameForm.ObjecSY[GameForm.HumanObjec[i]], 80, GameForm.DisplayY - 14 * i - 12);
						}
					}
				}
				if (GameForm.DM_On[0] == 1) {
					g.SetColor(0xff,0xff,0xff);
					// White 24-pixel strip below the display, visible only because of the widened
					// clip.
					g.FillRect(0, GameForm.DisplayY, GameForm.DisplayX, 24);
					g.SetColor(0x1e,0x1e,0x1e);
					// Detail priority: a selected resident, else a selected building, else the map
					// cell under the pointer.
					if (GameForm.PointerHuman >= 0 ) {
						int zs = GameForm.PointerHuman;
						int[] kamokuMax = new int[5];
						for (int q = 0; q < 5; q++ ) kamokuMax[q] = GameForm.CallKamokuMax(GameForm.HumanZyumin[zs],q);
						g.DrawString("" +GameForm.ZyuminName[GameForm.HumanZyumin[zs]]+ zs + " m" + GameForm.HumanMode[zs] + " t" + GameForm.HumanTime[zs] + " am" + GameForm.HumanActionMode[zs] + " at" + GameForm.HumanActionTime[zs], 1, GameForm.DisplayY+12-12);
						
						g.DrawString("" + "ｵｰﾗ" + GameForm.HumanFireNow[zs] + " non" + GameForm.HumanNarabuNon[zs] + " gt" + GameForm.HumanGoTime[zs] + " b" + GameForm.HumanBill[zs] + " mt" + GameForm.HumanGoMeet[zs] + " h" + GameForm.HumanHome[zs] + " st" + GameForm.HumanStatus[zs], 1, GameForm.DisplayY + 24 - 12);
						// Members of the resident's meeting are listed upward from the display
						// bottom in 12-pixel rows, each member index read from MeetHumanMaxList.
						if (GameForm.HumanGoMeet[zs] >= 0) {//ミーテムがあるなら
							for (int p = 0; p < GameForm.MeetHumanMax[GameForm.HumanGoMeet[zs]]; p++) {
								g.DrawString("" + GameForm.ZyuminName[GameForm.HumanZyumin[GameForm.MeetHumanMaxList[GameForm.HumanGoMeet[zs]][p]]] + " " + GameForm.HumanMode[GameForm.MeetHumanMaxList[GameForm.HumanGoMeet[zs]][p]] + " " + GameForm.HumanGoMeet[GameForm.MeetHumanMaxList[GameForm.HumanGoMeet[zs]][p]] + " " + GameForm.HumanMeetHost[GameForm.MeetHumanMaxList[GameForm.HumanGoMeet[zs]][p]], 1, GameForm.DisplayY - 12 * p - 12);
							}
						}
						// Path points are projected isometrically: x is PX*60/12/100 minus
						// PY*60/12/100 plus 30 minus CameraX, y is PX*30/12/100 plus PY*30/12/100
						// plus TakasaY minus CameraY. E.g. PX 1200, PY 0, camera 0 gives x
						// 60+30=90 and y 30 plus height. Integer division truncates each term
						// separately.
						if (GameForm.DM_On[0] == 1 && GameForm.HumanPMax[zs] > 0) {
							for (int q = 0; q < GameForm.HumanPMax[zs]; q++) {
								g.SetColor(0xff, 0x00, 0x00);
								g.FillRect(-GameForm.CameraX+GameForm.HumanPX[zs][q] * 60 / 12 / 100 - GameForm.HumanPY[zs][q] * 60 / 12 / 100+30, -GameForm.CameraY + GameForm.HumanPX[zs][q] * 30 / 12 / 100 + GameForm.HumanPY[zs][q] * 30 / 12 / 100 + GameForm.TakasaY(zs), 3, 3);
								// The index is drawn in white at four one-pixel offsets, then in
								// black on top, giving an outlined label 12 pixels above the
								// point.
								g.SetColor(0xff, 0xff, 0xff);//白色で縁取り
								g.DrawString("" + q, -GameForm.CameraX+GameForm.HumanPX[zs][q] * 60 / 12 / 100 - GameForm.HumanPY[zs][q] * 60 / 12 / 100+30 - 1, -GameForm.CameraY + GameForm.HumanPX[zs][q] * 30 / 12 / 100 + GameForm.HumanPY[zs][q] * 30 / 12 / 100 + GameForm.TakasaY(zs) - 12);
								g.DrawString("" + q, -GameForm.CameraX+GameForm.HumanPX[zs][q] * 60 / 12 / 100 - GameForm.HumanPY[zs][q] * 60 / 12 / 100+30 + 1, -GameForm.CameraY + GameForm.HumanPX[zs][q] * 30 / 12 / 100 + GameForm.HumanPY[zs][q] * 30 / 12 / 100 + GameForm.TakasaY(zs) - 12);
								g.DrawString("" + q, -GameForm.CameraX+GameForm.HumanPX[zs][q] * 60 / 12 / 100 - GameForm.HumanPY[zs][q] * 60 / 12 / 100+30, -GameForm.CameraY + GameForm.HumanPX[zs][q] * 30 / 12 / 100 + GameForm.HumanPY[zs][q] * 30 / 12 / 100 + GameForm.TakasaY(zs) - 1 - 12);
								g.DrawString("" + q, -GameForm.CameraX+GameForm.HumanPX[zs][q] * 60 / 12 / 100 - GameForm.HumanPY[zs][q] * 60 / 12 / 100+30, -GameForm.CameraY + GameForm.HumanPX[zs][q] * 30 / 12 / 100 + GameForm.HumanPY[zs][q] * 30 / 12 / 100 + GameForm.TakasaY(zs) + 1 - 12);
								g.SetColor(0x00, 0x00, 0x00);//色文字欠き
								g.DrawString("" + q, -GameForm.CameraX+GameForm.HumanPX[zs][q] * 60 / 12 / 100 - GameForm.HumanPY[zs][q] * 60 / 12 / 100+30, -GameForm.CameraY + GameForm.HumanPX[zs][q] * 30 / 12 / 100 + GameForm.HumanPY[zs][q] * 30 / 12 / 100 + GameForm.TakasaY(zs) - 12);
								// From the second point on, a blue segment joins the previous
								// point to this one, tracing the path.
								if (q>0) {
									g.SetColor(0x00,0x00,0xff);
									g.DrawLine(-GameForm.CameraX+GameForm.HumanPX[zs][q-1] * 60 / 12 / 100 - GameForm.HumanPY[zs][q-1] * 60 / 12 / 100+30,-GameForm.CameraY + GameForm.HumanPX[zs][q-1] * 30 / 12 / 100 + GameForm.HumanPY[zs][q-1] * 30 / 12 / 100 + GameForm.TakasaY(zs),-GameForm.CameraX+GameForm.HumanPX[zs][q] * 60 / 12 / 100 - GameForm.HumanPY[zs][q] * 60 / 12 / 100+30,-GameForm.CameraY + GameForm.HumanPX[zs][q] * 30 / 12 / 100 + GameForm.HumanPY[zs][q] * 30 / 12 / 100 + GameForm.TakasaY(zs),1);
								}
								// Green joins the resident's position to the last path point
								// (index HumanPMax-1); red below joins it to the current point
								// HumanPNow.
								g.SetColor(0x00,0xff,0x00);//緑
								g.DrawLine(-GameForm.CameraX+GameForm.HumanX[zs] * 60 / 12 / 100 - GameForm.HumanY[zs] * 60 / 12 / 100+30,-GameForm.CameraY + GameForm.HumanX[zs] * 30 / 12 / 100 + GameForm.HumanY[zs] * 30 / 12 / 100,-GameForm.CameraX+GameForm.HumanPX[zs][GameForm.HumanPMax[zs]-1] * 60 / 12 / 100 - GameForm.HumanPY[zs][GameForm.HumanPMax[zs]-1] * 60 / 12 / 100+30,-GameForm.CameraY + GameForm.HumanPX[zs][GameForm.HumanPMax[zs]-1] * 30 / 12 / 100 + GameForm.HumanPY[zs][GameForm.HumanPMax[zs]-1] * 30 / 12 / 100  + GameForm.TakasaY(zs),1);
								g.SetColor(0xff,0x00,0x00);//赤
								g.DrawLine(-GameForm.CameraX+GameForm.HumanX[zs] * 60 / 12 / 100 - GameForm.HumanY[zs] * 60 / 12 / 100+30,-GameForm.CameraY + GameForm.HumanX[zs] * 30 / 12 / 100 + GameForm.HumanY[zs] * 30 / 12 / 100,-GameForm.CameraX+GameForm.HumanPX[zs][GameForm.HumanPNow[zs]] * 60 / 12 / 100 - GameForm.HumanPY[zs][GameForm.HumanPNow[zs]] * 60 / 12 / 100+30,-GameForm.CameraY + GameForm.HumanPX[zs][GameForm.HumanPNow[zs]] * 30 / 12 / 100 + GameForm.HumanPY[zs][GameForm.HumanPNow[zs]] * 30 / 12 / 100 + GameForm.TakasaY(zs),1);
							}
							g.SetColor(0xff, 0xff, 0xff);
							// White box in the bottom-right corner for three coordinate lines
							// anchored at x 240: position, current point, final path point.
							g.FillRect(168, GameForm.DisplayY-48, 72, 48);
							g.SetColor(0x37, 0x37, 0x37);
							g.DrawString("" + GameForm.HumanX[zs] + "," + GameForm.HumanY[zs], 240, GameForm.DisplayY+12-48-12, 4);

							g.DrawString("" + GameForm.HumanPX[zs][GameForm.HumanPNow[zs]] + "," + GameForm.HumanPY[zs][GameForm.HumanPNow[zs]], 240, GameForm.DisplayY+12-36-12, 4);
							g.DrawString("" + GameForm.HumanPX[zs][GameForm.HumanPMax[zs] - 1] + "," + GameForm.HumanPY[zs][GameForm.HumanPMax[zs] - 1], 240, GameForm.DisplayY+12-24-12, 4);

						}
					} else if (GameForm.PointerBill >= 0) {
						int zs = GameForm.PointerBill;
						g.DrawString(GameForm.KentikuName[GameForm.BillKentiku[zs]]+" "+zs+" "+GameForm.BillWaitMax[zs]+" "+GameForm.BillInNow[zs]+"/"+GameForm.BillInMax[zs]+"人 PMax"+GameForm.BillPlusObjecMax[zs]+" "+GameForm.BillDayTeacher[zs]+" ms"+GameForm.BillMast[zs],1,GameForm.DisplayY+12-12);
					} else {
						// The 2-cell margin keeps the pointer cell inside the map before SerchWall
						// is queried; SerchWall is called once per element shown.
						if (GameForm.PointX >=2 && GameForm.PointY >=2 && GameForm.PointX < GameForm.MapMaxX-2 && GameForm.PointY < GameForm.MapMaxY-2) {
							g.DrawString("SerchWall "+GameForm.SerchWall(GameForm.PointX,GameForm.PointY)[0]+" "+GameForm.SerchWall(GameForm.PointX,GameForm.PointY)[1]+" "+GameForm.SerchWall(GameForm.PointX,GameForm.PointY)[2]+" "+GameForm.SerchWall(GameForm.PointX,GameForm.PointY)[3],1,GameForm.DisplayY+12-12);
						}
						int cnt=0;
						// Counts slots whose ObjecEnabled is 1; every other slot is counted as
						// remaining.
						for (int i = 0; i < GameForm.ObjecEnabled.Length; i++ ) {
							if (GameForm.ObjecEnabled[i]== 1) cnt++;
						}
						g.DrawString(""+cnt+"使用 残り"+(GameForm.ObjecEnabled.Length - cnt),240,GameForm.DisplayY+12,4);
					}
				}
				g.SetColor(0x00,0x00,0x00);
				if (GameForm.DM_On[2]==1) {
					g.SetColor(0xff,0xff,0xff);
					// Top strip above the display, from y -24 to 0, for form and map state.
					g.FillRect(0,-24,GameForm.DisplayX,24);
					g.SetColor(0x1e,0x1e,0x1e);
					g.DrawString("ModeForm:"+GameForm.ModeForm+" FX:"+GameForm.FormX+" FY"+GameForm.FormY+" SX:"+GameForm.StatusX+" SY:"+GameForm.StatusY+" P:"+GameForm.FormPageNow,1,0-12);
					if (GameForm.PointX >=2 && GameForm.PointY >=2 && GameForm.PointX < GameForm.MapMaxX-2 && GameForm.PointY < GameForm.MapMaxY-2) {
						g.SetColor(0x1e,0x1e,0x1e);
						// Indexes MapIndex, MapData and MapTakasa only for pointer cells at least
						// 2 cells inside the map, the same bound as for SerchWall.
						g.DrawString("MapIndex:"+GameForm.MapIndex[GameForm.PointX][GameForm.PointY]+" Dat:"+GameForm.MapData[GameForm.PointX][GameForm.PointY]+" Taka:"+GameForm.MapTakasa[GameForm.PointX][GameForm.PointY],1,0-12);
							g.DrawString(""+GameForm.PointerX+","+GameForm.PointerY+" "+GameForm.PointX+","+GameForm.PointY,239,0-12,4);
						}
					int cnt=0;
					for (int i = 0; i < GameForm.ObjecEnabled.Length; i++ ) {
						if (GameForm.ObjecEnabled[i]== 1) cnt++;
					}
					string txt = "";
					txt +=""+" 現"+cnt+" 残"+(GameForm.ObjecEnabled.Length - cnt)+" d"+GameForm.DebugObjecDraw+" a"+GameForm.DebugAlphaDraw;
					g.DrawString(txt,1,0);

					GameForm.ModeFormZenkai = -1;
				}
				// Restores the clip to the display area so later drawing cannot spill into the
				// debug strips.
				g.SetClip(0, 0, GameForm.DisplayX, GameForm.DisplayY);
			}
		}
		
		// ［描画］描画情報を表示
		public void DrawInfo(Graphics g, long value, int[] pos, int w, int color, bool percent, string text)
		{
			// Draws one readout in a w-pixel cell at pos, then advances pos so the next call lands
			// after it.
			bool tallScreen = this.screenHeight_ > 240;
			if (tallScreen)
			{
				g.SetColor(color);
				// Outline in the readout's color, tall screen only.
				g.DrawRect(pos[0] - 1, pos[1] + 3, w + 2 - 1, 13f);
			}
			// Labels show during the first 40 frames in mode 1 and always in mode 2; otherwise the
			// value is drawn.
			if (this.mode_ == 2 || this.loop_ < 40)
			{
				g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
				g.DrawString(text, (float)(pos[0] + w / 2), (float)(pos[1] + 10), 34);
			}
			else
			{
				this.DrawNum(g, value, pos[0], pos[1] + 10, w, percent);
			}
			if (tallScreen)
			{
				// Next cell starts w+5 to the right; after FPS with w 21, x moves from 2 to 28.
				pos[0] += w + 5;
			}
			else
			{
				pos[1] += 12;
			}
		}


		// ［描画］数字を描画
		public void DrawNum(Graphics g, long value, int x, int y, int w)
		{
			this.DrawNum(g, value, x, y, w, false);
		}
		
		// ［描画］数字を描画
		public void DrawNum(Graphics g, long value, int x, int y, int w, bool percent)
		{
			// Sprite set 4 in resCom_.seb supplies digit images. The null checks run left to
			// right, so a null resCom_ or seb stops before indexing and plain text is drawn
			// instead.
			int sebIndex = 4;
			if (percent)
			{
				string whole = JString.ValueOf(value / 100L);
				// Value is in hundredths; the remainder is formatted to two characters with '0',
				// so 1205 gives whole "12" and fraction "05".
				string fraction = global::bririlin.unity.util.StringUtil.FormatString(JString.ValueOf(value % 100L), 2, '0');
				if (this.apdat_.resCom_ == null || this.apdat_.resCom_.seb == null || this.apdat_.resCom_.seb[sebIndex] == null)
				{
					g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
					g.DrawString(fraction, (float)(x + w), (float)y, 36);
					// The whole part is drawn only when non-zero, so values under 100 show just
					// the two fraction digits.
					if (value / 100L > 0L)
					{
						// Text path puts the whole part and dot left of the fraction, allowing 6
						// pixels per fraction character.
						g.DrawString(whole + ".", (float)(x + w - StringEx.Length(fraction) * 6), (float)y, 36);
					}
				}
				else
				{
					this.apdat_.DrawNumImage(g, sebIndex, fraction, x + w - 1, y, 0, 36);
					if (value / 100L > 0L)
					{
						// Element 4 of sprite (0,0) serves as the digit advance; the whole part
						// sits 6 pixels further left, and a 2x2 dot filled in that gap acts as the
						// decimal point.
						this.apdat_.DrawNumImage(g, sebIndex, whole, x + w - 1 - StringEx.Length(fraction) * this.apdat_.resCom_.seb[sebIndex].GetSprite(0, 0)[4] - 6, y, 0, 36);
						g.SetColor(Graphics.GetColorOfRGB(64, 46, 64));
						g.FillRect(x + w - 1 - StringEx.Length(fraction) * this.apdat_.resCom_.seb[sebIndex].GetSprite(0, 0)[4] - 4, y + 3, 2f, 2f);
					}
				}
			}
			else if (this.apdat_.resCom_ == null || this.apdat_.resCom_.seb == null || this.apdat_.resCom_.seb[sebIndex] == null)
			{
				g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
				g.DrawString(JString.ValueOf(value), (float)(x + w), (float)y, 36);
			}
			else
			{
				// Non-percent values use the same sprite set, anchored at x+w-1.
				this.apdat_.DrawNumImage(g, sebIndex, value, x + w - 1, y, 0, 36);
			}
		}
		
		// ［共通］再開処理
		public override bool Resume()
		{
			return true;
		}
		
		// ［共通］終了処理
		public override bool Finish()
		{
			return true;
		}
		
		// キーウィンドウかどうかを返す
		public override bool CheckMainWindow()
		{
			return false;
		}
		
		private main.AppData apdat_;
		
		private Canvas canvas_;
		
		private JRuntime runtime_;
		
		private int loop_;
		
		private int screenWidth_;

		private int screenHeight_;
		
		private int mode_;
		
		private int[] pos_ = new int[2];
		
		/// <summary>
		/// Millisecond figures shown by Draw as drw and upd; this class never assigns them.
		/// </summary>
		public static long drawMSec_;
		
		public static long updateMSec_;
		
		public static long skipCount_;
	}
}
