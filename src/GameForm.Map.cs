/*
 * Runs the game form's isometric school-ground view: the zoom scale, a pointer moved by keys or by
 * a sliding drag, a camera centred on that pointer, mapping between screen points and tiles, and
 * drawing the ground to an offscreen image. Tile (x, y) is drawn around 30(x−y)+30, 15(x+y)+15,
 * and PointTileX/PointTileY map a point back to its tile. Each pointer move runs ClampPointer and
 * then CameraControl, so the camera always follows the clamped pointer. DrawField paints the floor
 * first, then fences, buildings and people one diagonal at a time from back to front, then the
 * pointer.
 */
using System;
using bririlin.common.cfg;
using bririlin.unity.surface;
using bririlin.unity.ui;

namespace form
{
	public partial class GameForm : MyFormBase
	{
		// ポインタのキー移動の速さ
		internal const int POINTER_SPEED = 4;

		public override bool Init()
		{
			base.Init();
			// The view size has to be set before SetScale, because GetGameWidth and GetGameHeight
			// divide it by the scale.
			VIEW_W = view_.GetGameWidth();
			VIEW_H = view_.GetGameHeight();
			pinchScaleValue_ = 100;
			canvas_.DecideKeyState();
			SetScale(100);
			return true;
		}

		// オフスクリーンに映る校地の大きさ (拡大率 scale_ %)
		public int GetGameWidth()
		{
			// scale_ is a percentage, so zooming in shows fewer world pixels: with VIEW_W 240,
			// scale 200 gives 120 and scale 50 gives 480.
			return VIEW_W * 100 / scale_;
		}

		public int GetGameHeight()
		{
			return VIEW_H * 100 / scale_;
		}

		public int GetScaleMin()
		{
			return 50;
		}

		public int GetScaleMax()
		{
			return 200;
		}

		public void SetScale(int scale)
		{
			scale_ = scale;
			// The sizes are recomputed before CameraControl because it centres the camera using
			// GameWidth and GameHeight. The offscreen image is reset last, once the size is final.
			GameWidth = GetGameWidth();
			GameHeight = GetGameHeight();
			CameraControl();
			ResetOffscreenImage();
		}

		/// <summary>
		/// タッチ領域 17 (校地) のタッチをカメラ操作へ渡す.
		/// </summary>
		public override bool OnTouchEvent(TouchEvent e)
		{
			// Only touch areas of type 17 are passed to the camera. The method returns true in
			// every case, so the default touch handling still runs.
			if (e.component != null && e.component.type_ == 17)
			{
				OnTouchCamera(e.type, e.component.value_, e);
			}
			return true;
		}

		// マス (X, Y) の中心は 30(X-Y)+30, 15(X+Y)+15
		public static int PointTileX(int x, int y)
		{
			// Inverts the tile-centre formula and rounds to the nearest tile by adding 0.5 before
			// Floor. Point (60, 30) gives ((30/30 + 15/15) / 2 + 0.5) = 1.5, which is tile X 1;
			// PointTileY gives (1 − 1) / 2 + 0.5 = 0.5, which is tile Y 0.
			return (int)Math.Floor(((x - 30) / 30.0 + (y - 15) / 15.0) / 2 + 0.5);
		}

		public static int PointTileY(int x, int y)
		{
			return (int)Math.Floor(((y - 15) / 15.0 - (x - 30) / 30.0) / 2 + 0.5);
		}

		public bool CheckTouchCell(int tx, int ty, int x, int y)
		{
			return PointTileX(x, y) == tx && PointTileY(x, y) == ty;
		}

		// ポインタを校地の中に収める
		internal static void ClampPointer()
		{
			// The limits come from the map size. With MapMaxX = MapMaxY = 10, X is kept within
			// −210..268 and Y within 0..267.
			PointerX = main.AppData.Clamp(PointerX, -((MapMaxY - 2) * 30 - 30), (MapMaxX - 2) * 30 + 30 - 2);
			PointerY = main.AppData.Clamp(PointerY, 0, 30 * (MapMaxX - 1 + MapMaxY - 1) / 2 - 3);
		}

		// カメラをポインタに合わせる
		public static void CameraControl()
		{
			// The camera is the top-left corner of the visible area, so this puts the pointer at
			// its centre. The camera itself is not clamped, so near the map edges it can go past
			// the map.
			CameraX = PointerX - GameWidth / 2;
			CameraY = PointerY - GameHeight / 2;
		}

		// ドラッグを離した後もその速さ (touchCameraSpeed_) で滑らせ、だんだん止める. 端数は touchCameraDecimal_ にためる.
		private void SlideCamera()
		{
			if (touchCameraSpeed_.x == 0 && touchCameraSpeed_.z == 0)
			{
				return;
			}
			// Speed adds into a fractional accumulator, and only its whole part moves the pointer.
			// With speed 2.6 the pointer moves 2, 0.6 is kept, and the speed drops to 2.08. The Y
			// axis uses the vector's z component.
			touchCameraDecimal_.x += touchCameraSpeed_.x;
			touchCameraDecimal_.z += touchCameraSpeed_.z;
			PointerX += (int)touchCameraDecimal_.x;
			PointerY += (int)touchCameraDecimal_.z;
			// % 1 keeps the sign of the remainder and the int cast truncates toward zero, so
			// negative slides handle fractions the same way as positive ones (−1.4 moves −1 and
			// keeps −0.4).
			touchCameraDecimal_.Set(touchCameraDecimal_.x % 1, 0, touchCameraDecimal_.z % 1);
			touchCameraSpeed_.Set(touchCameraSpeed_.x * 0.8f, 0, touchCameraSpeed_.z * 0.8f);
			// The speed decays by 0.8 each frame and stops once both axes are below 0.5, so the
			// slide ends after a few frames.
			if (Math.Abs(touchCameraSpeed_.x) < 0.5f && Math.Abs(touchCameraSpeed_.z) < 0.5f)
			{
				touchCameraSpeed_.Set(0, 0, 0);
			}
			ClampPointer();
			CameraControl();
		}

		// 建築中のタッチ: 画面から外れないようにカメラを寄せる
		public void SetCursorCamera()
		{
			// The camera is re-centred only when the pointer comes within 30 px of an edge of the
			// view or goes outside it. Otherwise the camera stays still.
			if (PointerX < CameraX + 30 || PointerX > CameraX + GameWidth - 30 || PointerY < CameraY + 30 || PointerY > CameraY + GameHeight - 30)
			{
				CameraControl();
			}
		}

		/// <summary>
		/// 校地での入力: 矢印でポインタ、決定、ソフト2でメニュー.
		/// </summary>
		private void FieldKey()
		{
			if (canvas_.CheckKeyPulse(Canvas.KEY_SOFT2))
			{
				// Soft key 2 first cancels a pointer mode (building or person selection). Only in
				// plain mode does it open the menu, with its timer reset. The return skips
				// movement for that frame.
				if (PointerMode != 0)
				{
					PointerMode = 0;
					KentikuStep = 0;
				}
				else
				{
					ModeMenu = 1;
					MenuTime[0] = 0;
				}
				return;
			}
			// Held keys add together, so two keys give a diagonal and opposite keys cancel to no
			// move.
			int dx = 0, dy = 0;
			if (canvas_.CheckKeyState(Canvas.KEY_LEFT))
			{
				dx -= POINTER_SPEED;
			}
			if (canvas_.CheckKeyState(Canvas.KEY_RIGHT))
			{
				dx += POINTER_SPEED;
			}
			if (canvas_.CheckKeyState(Canvas.KEY_UP))
			{
				dy -= POINTER_SPEED;
			}
			if (canvas_.CheckKeyState(Canvas.KEY_DOWN))
			{
				dy += POINTER_SPEED;
			}
			if (dx != 0 || dy != 0)
			{
				// Moving the pointer drops a person selection (mode 2) back to plain mode.
				if (PointerMode == 2)
				{
					PointerMode = 0;
				}
				PointerX += dx;
				PointerY += dy;
				ClampPointer();
				CameraControl();
			}
			// Fire builds in build mode (1). Otherwise it selects a person only when PointerHuman
			// is not negative.
			if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
			{
				if (PointerMode == 1)
				{
					Build();
				}
				else if (PointerHuman >= 0)
				{
					PointerMode = 2;
				}
			}
			// Bit 9 opens the debug form only when Config.DEBUG is set.
			if (Config.DEBUG && canvas_.CheckKeyPulse(1 << 9))
			{
				Push(new DebugForm());
			}
		}

		/// <summary>
		/// 校地をオフスクリーンに描く: 床、柵と壁、建物、人、ポインタ.
		/// </summary>
		private void DrawField()
		{
			Graphics og = offGameScreen_.GetGraphics();
			og.SetOrigin(0, 0);
			og.ClearClip();
			og.SetRenderMode();
			og.SetColor(60, 110, 60);
			// The background is filled across the whole visible size with the origin at 0,0,
			// before the camera shift, so it covers the view wherever the camera is.
			og.FillRect(0, 0, GetGameWidth(), GetGameHeight());
			// Past this point, drawing uses world coordinates and the origin shift maps them to
			// the view.
			og.SetOrigin(-CameraX, -CameraY);
			int x, y, cx, cy;
			for (x = 0; x < MapMaxX; x++)
			{
				for (y = 0; y < MapMaxY; y++)
				{
					cx = 30 * (x - y) + 30;
					cy = 15 * (x + y) + 15;
					// A tile value of 2 draws the road image and any other non-zero value draws
					// ground. A value of 0 shows the background fill.
					if (MapIndex[x][y] == 2)
					{
						og.DrawImage(imgRoad[0], cx - 30, cy - 15, 0, 29, 60, 29);
					}
					else if (MapIndex[x][y] != 0)
					{
						og.DrawImage(imgSeason, cx - 30, cy - 15, 0, 0, 60, 30);
					}
				}
			}
			// 奥から手前へ
			for (int s = 0; s < MapMaxX + MapMaxY - 1; s++)
			{
				// s is x + y, so each pass draws one diagonal. The x range keeps y = s − x inside
				// the map: with MapMaxX 3 and MapMaxY 2, s = 3 draws only (2, 1).
				for (x = Math.Max(0, s - MapMaxY + 1); x <= Math.Min(s, MapMaxX - 1); x++)
				{
					y = s - x;
					cx = 30 * (x - y) + 30;
					cy = 15 * (x + y) + 15;
					// Fences and walls are drawn only on interior tiles. Row 0 of the fence image
					// is the fence and row 35 is the wall.
					if (x > 0 && y > 0 && x < MapMaxX - 1 && y < MapMaxY - 1)
					{
						DrawFence(og, cx, cy, SerchFence(x, y), 0);
						DrawFence(og, cx, cy, SerchWall(x, y), 35);
					}
					// A building covering several tiles is drawn once, at its anchor tile, so it
					// is not repeated on each tile.
					if (MapIndex[x][y] == 3 && BillPointX[MapData[x][y]] == x && BillPointY[MapData[x][y]] == y)
					{
						int k = BillKentiku[MapData[x][y]];
						if (KentikuGraph[k] >= 0)
						{
							// The sprite's bottom sits on the tile's lower corner (cy + 15 −
							// height). When KentikuKatati is odd, the sprite shifts 30 px left.
							DrawBillSample(og, cx - 30 - (KentikuKatati[k] % 2) * 30, cy + 15 - KentikuHY[k], k);
						}
						else if (KentikuGraph[k] == -9)
						{
							og.DrawImage(imgSeason, cx - 30, cy - 15, 60, 121, 60, 29);
						}
					}
					for (int i = 0; i < HumanMax; i++)
					{
						int o = HumanObjec[i];
						// A person is drawn on the tile holding the point (x + 8, y + 28) of their
						// sprite, so they sort with the buildings on that diagonal. Every person
						// is checked for every tile.
						if (HumanEnabled[i] > 0 && ObjecVisible[o] == 1 && PointTileX(ObjecX[o] + 8, ObjecY[o] + 28) == x && PointTileY(ObjecX[o] + 8, ObjecY[o] + 28) == y)
						{
							DrawHuman(og, ObjecX[o], ObjecY[o] - ObjecTakasa[o], HumanFace[i], HumanBody(i), 3);
						}
					}
				}
			}
			DrawPointer(og);
			// Marks the offscreen image as drawn and stores the camera position it was drawn at.
			MapDrawFlag = 1;
			CameraZenkaiX = CameraX;
			CameraZenkaiY = CameraY;
		}

		// 柵・壁 (R[0] 右上 R[1] 右下 R[2] 左下 R[3] 左上の辺)
		private static void DrawFence(Graphics g, int cx, int cy, int[] r, int sy)
		{
			int[] ox = { 0, 0, -30, -30 };
			int[] oy = { -35, -20, -20, -35 };
			for (int i = 0; i < 4; i++)
			{
				// r holds one flag per tile edge. A flag of 1 draws the i-th 30×35 slice at that
				// edge's offset.
				if (r[i] == 1)
				{
					g.DrawImage(imgFence, cx + ox[i], cy + oy[i], 30 * i, sy, 30, 35);
				}
			}
		}

		private void DrawPointer(Graphics g)
		{
			// Nothing is drawn in person-selection mode, not even the arrow.
			if (PointerMode == 2)
			{
				return;
			}
			g.SetRenderMode(1, 128);
			if (PointerMode == 1 && KentikuStep == 1)
			{
				// During the second build step, every tile in the rectangle between the two
				// corners is marked, in whichever order the corners were picked.
				for (int x = Math.Min(KentikuX, KentikuX2); x <= Math.Max(KentikuX, KentikuX2); x++)
				{
					for (int y = Math.Min(KentikuY, KentikuY2); y <= Math.Max(KentikuY, KentikuY2); y++)
					{
						g.DrawImage(imgCursorNo, 30 * (x - y), 15 * (x + y), 0, 0, 60, 30);
					}
				}
			}
			// 30(x−y), 15(x+y) is the tile's top-left corner, which is its centre minus (30, 15).
			g.DrawImage(imgCursorNo, 30 * (PointX - PointY), 15 * (PointX + PointY), 0, 0, 60, 30);
			if (PointerMode == 1 && KentikuGraph[KentikuPointIndex[PointerIndex]] >= 0)
			{
				int k = KentikuPointIndex[PointerIndex];
				DrawBillSample(g, 30 * (PointX - PointY) - (KentikuKatati[k] % 2) * 30, 15 * (PointX + PointY) + 30 - KentikuHY[k], k);
			}
			g.SetRenderMode();
			// The 16×10 arrow is drawn at −8, −10, so its bottom centre sits on the pointer.
			g.DrawImage(imgMain, PointerX - 8, PointerY - 10, 66, 0, 16, 10);
		}

		/// <summary>
		/// 人を描く: 顔 imgFace (16×16) の下に体 imgBody のアニメ (16×22).
		/// </summary>
		public static void DrawHuman(Graphics g, int x, int y, int face, int body, int anime)
		{
			// The body sits 8 px below the face. The frame index uses 10 columns: anime 3 reads
			// the cell at (48, 0), and anime 13 reads (48, 22).
			g.DrawImage(imgBody[body % DDBodyMax], x, y + 8, anime % 10 * 16, anime / 10 * 22, 16, 22);
			// Each face sheet holds 35 faces in 10 columns. Face 47 is on sheet 1, index 12, which
			// is the cell at (32, 16).
			g.DrawImage(imgFace[face / 35 % imgFace.Length], x, y, face % 35 % 10 * 16, face % 35 / 10 * 16, 16, 16);
		}

		public static int HumanBody(int human)
		{
			return ZyuminBody[HumanZyumin[human]];
		}

		/// <summary>
		/// 数を描く. mode 2 は符号つき、align 1 は x で右揃え、color 1 は赤.
		/// </summary>
		public static void DrawYen(Graphics g, int x, int y, int value, int mode, int align, int color = 0)
		{
			// Mode 2 adds "+" only to positive values. Negatives keep their own "−" and zero has
			// no sign: 5 becomes "+5". Any color other than 1 leaves the current color.
			string s = (mode == 2 && value > 0 ? "+" : "") + value;
			if (color == 1)
			{
				g.SetColor(205, 26, 39);
			}
			g.DrawString(s, x, y, align > 0 ? Graphics.RIGHT : 0);
		}

		public static void DrawBillSample(Graphics g, int x, int y, int kentiku)
		{
			g.DrawImage(imgBill[KentikuGraph[kentiku]], x, y, KentikuShort[kentiku][0], KentikuShort[kentiku][1], KentikuHX[kentiku], KentikuHY[kentiku]);
		}

		// 勉強中の人のアニメ
		public static void DrawGariben(Graphics g, int x, int y, int frame)
		{
			g.DrawImage(imgGariben, x, y, frame % 2 * 32, 0, 32, 32);
		}

		// 行事の吹き出し
		public void DrawFuki2(Graphics g, int x, int y, int fuki)
		{
			// The bubble is centred on x and moved vertically by its FukiZY offset.
			g.DrawImage(imgFuki2, x - FukiWX[fuki] / 2, y + FukiZY[fuki], FukiCX[fuki], FukiCY[fuki], FukiWX[fuki], FukiWY[fuki]);
		}
	}
}
