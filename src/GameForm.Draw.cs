/*
 * Each frame, this code draws the in-game interface over the already rendered game image. It
 * registers touch regions, then draws the top header with the date, money and research points, an
 * optional time bar, and a stack of bottom panels: the menu research bar, the selected-person bar,
 * sliding message bars, build, road or destroy cost previews, and a report or calendar popup. Each
 * frame, several "Zenkai" fields are compared with the current mode and camera to reset redraw
 * flags, and are written back at the end so the next call can detect a change. The local ui grows
 * upward by the height of each bottom panel, so later panels sit above earlier ones. DrawFukiOLD
 * builds a speech bubble from two halves of a frame in imgMain, an icon from imgFuki or imgFuki2,
 * and a small tail.
 */
using main;
using bririlin.unity.ui;
using surface;
using bririlin.unity.surface;



/// <summary>
///  ゲーム本体の処理のクラス
/// </summary>
namespace form
{
	public partial class GameForm : MyFormBase
	{
		//描画
		//-----------------------------------------
		/// <summary>
		/// 描画処理 ※ゲーム開始後の処理
		/// </summary>
		public void _draw(Graphics g)
		{
			bool fe1 = main.AppData.GetInstance().sysSave_.ints[13] == 1;
			// errorFunc_ is overwritten with a larger checkpoint number as drawing proceeds, so
			// the value it holds shows the last checkpoint this method reached.
			errorFunc_=5000;
			// The font is used later to measure message text width when the message icon is
			// placed.
			Font f = g.GetFont(null);

			//ゲーム内Ｘサイズ
			int SizeX = this.view_.GetGameWidth() * 100 / 60;
			//ゲーム内Ｙサイズ
			int SizeY = this.view_.GetGameHeight() * 100 / 60;

			errorFunc_=5400;

			//ピンチ状態であれば
			if( view_.CheckFirstTouch(17) ){

				// While touch 17 is in its first-touch state, its region grows to a 2000x2000
				// square starting at -1000,-1000, so a drag keeps being tracked even after the
				// finger leaves the view.
				GameView.AddTouch( g ,17 ,-1000,-1000,2000,2000 ,0 ,bririlin.unity.surface.TouchOption.Drag(1,1).Flag(40) );
				
			}else{
				// Otherwise touch 17 covers only the view plus 23 extra pixels of height.
				GameView.AddTouch( g ,17 ,0,0,VIEW_W  ,VIEW_H+23,0 ,bririlin.unity.surface.TouchOption.Drag(1,1) );
			}

			if (state_ == 0)
			{
				// Only in state 0, touch 4 covers a full-width strip from y -200 down to y 33.
				surface.GameView.AddTouch(g, 4, 0, -200, VIEW_W, 233, 22, bririlin.unity.surface.TouchOption.Create(32));
			}


			errorFunc_ = 10000;

			DebugObjecDraw=0;
			DebugAlphaDraw=0;
				
			int i, ui, xx, yy;
	
			string s;

			Graphics lg = g;
			int LilXS = VIEW_W;
			int LilYS = VIEW_H;

			// While ZenkaiFormTime counts down, ModeFormZenkai is forced to -1, so the checks
			// below see a form change on each frame and keep clearing the redraw flags.
			if (ZenkaiFormTime > 0)
			{
				ZenkaiFormTime--;
				ModeFormZenkai = -1;
			}

			if (OffScreenMode == 1 || (ModeFormZenkai != ModeForm && ModeForm > 0))
			{
				OffScreenMode = 0;
				RefreshMode = 0;
				MapDrawFlag = 0;
			}
			// The map redraw flag is also cleared when the camera has moved more than 20 on either
			// axis since the stored position; for example, CameraZenkaiX 100 and CameraX 75 differ
			// by 25.
			if ( ModeFormZenkai != ModeForm
					|| CameraZenkaiY - CameraY > 20
					|| CameraZenkaiY - CameraY <  -20
					|| CameraZenkaiX - CameraX >  20
					|| CameraZenkaiX - CameraX <  -20 )
			{
				MapDrawFlag = 0;
			}

			if (ObjecRefresh != 0)
			{
				// Resets ObjecUpDown to the identity order 0..ObjecMax-1 before CheckSchool runs.
				for (i = 0; i < ObjecMax; i++)
				{
					ObjecUpDown[i] = (short)i;
				}
				CheckSchool();
				ObjecRefresh = 0;
			}

			if( MainModeZenkai != MainMode || ModeFormZenkai != ModeForm )
			{
				RefreshEvent[1] = -1;
			}
			
			lg.SetClip(0, 0, DisplayX, DisplayY);

			lg.ClearClip();
			// Base layer: the off-screen game image is scaled from game size to VIEW_W by VIEW_H;
			// every later call draws on top of it.
			lg.DrawScaledImage(offGameScreen_.Image, 0, 0, VIEW_W, VIEW_H, 0, 0, GetGameWidth(), GetGameHeight());


			int DayOffset = 0;
			if ((TimeDay / 4 % 12) + 1 >= 10)
			{
				DayOffset = 0;
			}


			RefreshEvent[1] = TimeDay;
			// Setting RefreshEvent[0] to -1 makes the money check below true on each frame unless
			// Shikin itself is -1, so the money panel is redrawn every frame.
			RefreshEvent[0] = -1;


			int PosX = 20;
			if ((TimeDay / 48) + 1 >= 1000)
			{
				PosX += 10;
			}
			if ((TimeDay / 48) + 1 >= 100)
			{
				PosX += 10;
			}
			if ((TimeDay / 48) + 1 >= 10)
			{
				PosX += 10;
			}

			if ((TimeDay / 4 % 12) + 1 >= 10)
			{
				PosX += 10;
			}


			// Header bar: the first 130 px slice is drawn, then 130 px tiles are added until 107
			// px are left for the money panel; for a width of 480, (480-130-107)/130+1 = 2 tiles,
			// drawn at x 130 and 260.
			lg.DrawImage(imgInterface, 0, 0, 0, 0, 130, 23);
			i = 0;
			while (i < (view_.GetGameWidth() - 130 - 107) / 130 + 1 )
			{
				lg.DrawImage(imgInterface, 130 + (i * 130), 0, 2, 0, 130, 23);
				i++;
			}

			// Season icon: one 18 px cell per GameSeason value, starting at source x 168.
			lg.DrawImage(imgMain, 2, 2, 168 + (GameSeason * 18), 0, 18, 18);


			PosX = 20;
			// dt rises by one every 48 TimeDay units and is capped at 9999. Leading digits are
			// drawn only when dt is large enough. Each digit is an 8 px cell of imgNum at source x
			// 8*digit, and PosX advances 8 per digit; for dt 125, digits 1, 2 and 5 are drawn at
			// PosX 20, 28 and 36.
			int dt = (TimeDay / 48) + 1;
			if (dt > 9999) dt = 9999;
			if (dt >= 1000)
			{
				lg.DrawImage(imgNum, 6 + PosX, 6, 0 + (8 * ((dt / 1000) % 10)), 0, 8, 12);
				PosX += 8;
			}
			if (dt >= 100)
			{
				lg.DrawImage(imgNum, 6 + PosX, 6, 0 + (8 * ((dt / 100) % 10)), 0, 8, 12);
				PosX += 8;
			}

			if (dt >= 10)
			{
				lg.DrawImage(imgNum, 6 + PosX, 6, 0 + (8 * ((dt / 10) % 10)), 0, 8, 12);
				PosX += 8;
			}

			lg.DrawImage(imgNum, 6 + PosX, 6, 0 + (8 * ((dt / 1) % 10)), 0, 8, 12);
			lg.DrawImage(imgMain, 18 + PosX, 5, 91, 84, 13, 13);


			// The month (TimeDay/4%12+1, the same value labelled with "<0>月" in the calendar)
			// takes two digits from 10 upward. A fixed "1" cell is drawn first, then the ones
			// digit; for month 11 this gives "1" followed by 11%10 = 1.
			if ((TimeDay / 4 % 12) + 1 >= 10)
			{
				lg.DrawImage(imgNum, 32 + PosX, 6, 0 + 8, 0, 8, 12);
				PosX += 8;
			}

			lg.DrawImage(imgNum, 33 + PosX, 6, 0 + (8 * (((TimeDay / 4 % 12) + 1) % 10)), 0, 8, 12);
			lg.DrawImage(imgMain, 43 + PosX, 6, 104, 85, 13, 12);

			// TimeDay%4+1 gives a single digit from 1 to 4.
			lg.DrawImage(imgNum, 59 + PosX, 6, 0 + (8 * ((TimeDay % 4) + 1)), 0, 8, 12);
			lg.DrawImage(imgMain, 70 + PosX, 6, 117, 85, 14, 12);


			if (RefreshEvent[0] != Shikin)
			{
				RefreshEvent[0] = Shikin;
				s = YEN(Shikin) + "";

				// The money panel takes the rightmost 107 px, and the amount is drawn 8 px in from
				// the right edge.
				lg.DrawImage(imgInterface, view_.GetGameWidth() - 107, 0, 133, 0, 107, 23);
				lg.SetColor(51, 26, 89);
				lg.DrawString(s, view_.GetGameWidth() - 8, 5, 4);
			}


			PosX = view_.GetGameWidth()  - 123;
			int PosY = 4;
			lg.SetColor(210, 136, 32);
			// Research row under the money panel: three icons 40 px apart, each followed by its
			// KenkyuPoint value drawn with DrawYen.
			lg.FillRect(PosX , PosY + 20, 123, 15);
			lg.DrawImage(imgMain, PosX + 4, PosY + 20 + 1, 0, 53, 118, 13);
			for (i = 0; i < 3; i++)
			{
				lg.DrawImage(imgDataIcon, PosX + 40 * i - 1, PosY + 20 - 1, 0 + 16 * i, 16, 16, 16);
				DrawYen(lg, PosX + 40 * i + 39, PosY + 23, KenkyuPoint[i], 0, 1);
			}

			// Stores the values just shown into KenkyuRefPoint.
			for (i = 0; i < 3; i++)
			{
				KenkyuRefPoint[i] = KenkyuPoint[i];
			}


			DebugDrawFlag = 0;

			PosX = 6;
			PosY = 24;


			// The time bar appears only when every mode is 0, the pointer mode is 0 or 2, and
			// TimeBarTime is not zero. The rectangles below are nested layers, each inset by 1 px,
			// that form a bevelled frame behind the label.
			if (MainMode == 0 && ModeForm == 0 && ModeMenu == 0 && PanelMode == 0)
			{
				if (PointerMode == 0 || PointerMode == 2 )
				{
					errorFunc_=10610;
					if (TimeBarTime != 0)
					{
						errorFunc_=10620;
						lg.SetColor(83, 54, 13);
						lg.FillRect(PosX, PosY, 103, 23);
						lg.SetColor(224, 222, 178);
						lg.FillRect(PosX, PosY, 102, 22);
						lg.SetColor(157, 101, 24);
						lg.FillRect(PosX + 1, PosY + 1, 101, 21);
						lg.SetColor(254, 252, 208);
						lg.FillRect(PosX + 1, PosY + 1, 100, 20);
						lg.SetColor(210, 136, 32);
						lg.FillRect(PosX + 2, PosY + 2, 98, 18);
						lg.SetColor(255, 255, 255);
						lg.FillRect(PosX + 2 + 1, PosY + 2 + 1, 96, 16);
						lg.DrawImage(imgMain, PosX + 3 + 1, PosY + 3 + 1, 0, 52, 95, 15);
						lg.SetColor(51, 26, 89);
						lg.DrawString(LF("10,,+2"), TimeBarString + "", PosX + 1 + 50, PosY + 5 + 12 - 12, 2);

					}
				}
			}

			errorFunc_=10700;
			int sideSpacing = view_.GetSideSoftWidth();
			
			errorFunc_=10710;
			// WebWidth is the game width, given 240 plus both side margins as its lower bound.
			// baseScale stretches the 240 px layout to the width between the margins; for example,
			// a width of 600 with sideSpacing 60 gives (600-120)/240 = 2.0.
			int WebWidth = main.AppData.ClampMin( view_.GetGameWidth() ,240 + sideSpacing*2);
			
			errorFunc_=10720;
			float baseScale = (WebWidth - sideSpacing * 2) / 240f;
			
			errorFunc_=10730;
			float base0 = sideSpacing - 1f * baseScale;
			float base1 = (0 + VIEW_H - 21);
			float baseScaleX = 116f * baseScale, lbaseScaleY = 20f;

			errorFunc_=10720;
			
			// && binds tighter than ||, so this means: form 0 with menu 1, or form 8, 17 or 19.
			if (ModeForm == 0 && ModeMenu == 1 || ModeForm == 8 || ModeForm == 17 || ModeForm == 19)
			{
				errorFunc_=10730;
				// The origin puts a 240 px high layout area at the bottom of the game area,
				// shifted right by the side margin; y 240 is the bottom edge.
				lg.SetOrigin(sideSpacing, view_.GetGameHeight() - 240);

				PosX = 6;
				PosY = 213;

				// The bar slides up as MenuTime[0] rises; for MenuTime[0] = 2 it is 14 px tall,
				// drawn from y 226 using source rows from y 30.
				lg.DrawScaledImage(imgInterface, 0, 240 - 21*MenuTime[0]/3, WebWidth - sideSpacing * 2, 21*MenuTime[0]/3, 0, 44 - 21*MenuTime[0]/3, 240, 21*MenuTime[0]/3);
				errorFunc_=10740;

				for (i = 0; i < 3; i++)
				{
					// Only the x positions are multiplied by baseScale. Each icon is cropped by
					// the same fraction as the bar, so it grows with the slide.
					lg.DrawImage(imgDataIcon, (PosX + 5 + 75 * i - 2) * baseScale, PosY + 10 - 1 + 16 - 16 * MenuTime[0] / 3, 0 + 16 * i, 32 - 16 * MenuTime[0] / 3, 16, 16 * MenuTime[0] / 3);
					DrawYen(lg, (int)((PosX + 5 + 75 * i + 66) * baseScale),
							PosY + 11 + 12 - 10, KenkyuPoint[i], 0, 1);
					lg.SetColor(51, 26, 89);
					lg.DrawString(KenkyuString[i], (PosX + 4 + 13 + 4 + 75 * i) * baseScale, PosY + 11 + 12 - 12);
				}


				errorFunc_=10750;
				lg.SetOrigin(0, 0);
				errorFunc_=10760;
			}
			
			
			// ui is the total height already taken by bottom panels; each panel is drawn at 240 -
			// ui and then adds its own height.
			ui = 0;

			errorFunc_=10850;

			// Selected-person bar: the face is clipped to a 16x19 box and skipped when HumanSyurui
			// is 2. Target text shows while TargetBoxTime is positive or exactly -1. The bar then
			// reserves 21 px.
			if (PointerMode == 2)
			{
				lg.SetOrigin(sideSpacing, view_.GetGameHeight() - 240);
							  
				lg.DrawScaledImage(imgInterface, 0, 240 - 21 - ui, WebWidth - sideSpacing * 2, 21, 0, 23, 240, 21);

				lg.SetClip(6, 240 - 21 - ui, 16, 19);
				if (HumanSyurui[PointerHuman] != 2)
				{
					DrawHuman(lg, 6, 240 - 21 - ui, HumanFace[PointerHuman], HumanBody(PointerHuman), 3);
				}
				lg.ClearClip();

				xx = 0;
				if (TargetBoxTime > 0 || TargetBoxTime == -1)
				{
					if (TargetBoxColor == 0)
					{
						lg.SetColor(51, 26, 89);
					}
					else if (TargetBoxColor == 1)
					{
						lg.SetColor(205, 26, 39);
					}
					lg.DrawString(TargetBoxText, 26 + xx, 236 - ui - 12);
				}

				ui += 21;
				lg.SetOrigin(0, 0);
			}

			errorFunc_=10870;

			// MessageMax ends as the highest index with a positive MessageTime, or -1 if there is
			// none.
			int MessageMax = -1;

			for (i = 0; i < MessageTime.Length; i++)
			{
				if (MessageTime[i] > 0)
				{
					MessageMax = i;
				}
			}

			// Messages take the place of the pointer-mode-1 cost preview in the else branch, so
			// that preview is hidden while any message is live.
			if (MessageMax >= 0 && ModeForm == 0 && ModeMenu == 0)
			{
				lg.SetOrigin(sideSpacing, view_.GetGameHeight() - 240);
							  
				for (i = 0; i < MessageTime.Length; i++)
				{
					if (MessageTime[i] > 0)
					{
						errorFunc_=10871;
						// At MessageTime 59 the sound plays unless MessageNoSound is set. The flag
						// is cleared in both cases, so it holds back only that one sound.
						if (MessageTime[i] == 59)
						{
							if (MessageNoSound[i] == 0)
							{
								apdat_.PlaySe(16);
							}
							MessageNoSound[i] = 0;
						}
						// MessageAnime climbs to 3 and stays there. The bar grows 7, 14, then 21
						// px over successive frames, and ui grows by that height, so higher
						// indexes stack above lower ones.
						MessageAnime[i]++;
						if (MessageAnime[i] > 3)
						{
							MessageAnime[i] = 3;
						}

						ui += 21 * MessageAnime[i] / 3;

						// The clip reaches 30 px above the bar so an icon drawn 19 px higher still
						// fits.
						lg.SetClip(0, 240 - ui - 30, WebWidth - sideSpacing * 2, 21 * MessageAnime[i] / 3 + 30);
						lg.DrawScaledImage(imgInterface, 0, 240 - ui, WebWidth - sideSpacing * 2, 21 * MessageAnime[i] / 3, 0, 23, 240, 21 * MessageAnime[i] / 3);

						errorFunc_=10872;

						xx = 0;
						
						if (MessageIcon[i] == 0)
						{
							if (MessageMax == i)
							{
								// The top message's icon sits at the right end of its bar. If the
								// text width plus margins would reach the icon, the icon is raised
								// 19 px to clear the text.
								if (8 + f.StringWidth(MessageText[i]) + 6 < WebWidth - sideSpacing * 2 - 34)
								{
									lg.DrawImage(imgMain, WebWidth - sideSpacing * 2 - 40, 238 - ui, 78, 191, 31, 21);
								}
								else
								{
									lg.DrawImage(imgMain, WebWidth - sideSpacing * 2 - 40, 238 - ui - 19, 78, 191, 31, 21);
								}
							}	
						}
						else if (MessageIcon[i] == 1)
						{
							// Icon 1 bobs by 1 px every 5 ticks of MessageTime, and the text moves
							// 11 px right to make room for it.
							lg.DrawImage(imgMain, 8, 223 - (MessageTime[i] / 5 % 2) * 1 + 21 - ui, 186, 0, 17, 14);
							xx = 11;
						}
						if (MessageColor[i] == 0)
						{
							lg.SetColor(51, 26, 89);
						}
						else if (MessageColor[i] == 1)
						{
							lg.SetColor(205, 26, 39);
						}
						lg.DrawString(LF("11,,+1"), MessageText[i], 10 + xx, 257 - ui - 12);

					}
				}
				
				lg.SetOrigin(0, 0);
				lg.ClearClip();


			}
			else
			{
				if (ModeForm == 0 && PointerMode == 1)
				{
					lg.SetOrigin(sideSpacing, view_.GetGameHeight() - 240);
					lg.DrawScaledImage(imgInterface, 0, 240 - 21, WebWidth - sideSpacing * 2, 21, 0, 23, 240, 21);
					lg.SetColor(51, 26, 89);
					// Road tools (index 1 or 51..60): step 0 asks for a start point. Step 1 adds
					// SimRoad or SimMyRoad costs along one axis from KentikuX,KentikuY toward
					// KentikuX2 or KentikuY2. The branch is chosen by comparing the pointer with
					// the start tile's screen point (X*30-Y*30+30, X*15+Y*15+15). For start (5,3),
					// that point is (90,135); a pointer at (120,100) takes the first branch, which
					// walks Y down. A walk whose target lies on the other side gives zero
					// iterations.
					if (PointerIndex == 1 || (PointerIndex >= 51 && PointerIndex <= 60))
					{
						if (KentikuStep == 0)
						{
							lg.DrawString(MyFormBase.LT("どこから<0>を敷きますか？", MyFormBase.LT(KentikuName[KentikuPointIndex[PointerIndex]])), 8, 240 - 16);
						}
						else
						{
							var buildCost = 0;
							if (KentikuX * 30 - KentikuY * 30 + 30 <= PointerX && 
								KentikuX * 15 + KentikuY * 15 + 15 >= PointerY )
							{
								for (i = 0; i <= KentikuY - KentikuY2; i++)
								{
									if (PointerIndex == 1)
									{
										buildCost += SimRoad(KentikuX, KentikuY - i, 2);
									}
									else
									{
										// SimMyRoad receives the tool number minus 51, so 0 to 9.
										buildCost += SimMyRoad(KentikuX, KentikuY - i, PointerIndex - 51, 2);
									}
								}
							}
							else if (KentikuX * 30 - KentikuY * 30 + 30 <= PointerX && 
										KentikuX * 15 + KentikuY * 15 + 15 <= PointerY )
							{
								for (i = 0; i <= KentikuX2 - KentikuX; i++)
								{
									if (PointerIndex == 1)
									{
										buildCost += SimRoad(KentikuX + i, KentikuY, 2);
									}
									else
									{
										buildCost += SimMyRoad(KentikuX + i, KentikuY, PointerIndex - 51, 2);
									}
								}
							}
							else if (KentikuX * 30 - KentikuY * 30 + 30 >= PointerX && 
									KentikuX * 15 + KentikuY * 15 + 15 <= PointerY )
							{
								for (i = 0; i <= KentikuY2 - KentikuY; i++)
								{
									if (PointerIndex == 1)
									{
										buildCost += SimRoad(KentikuX, KentikuY + i, 2);
									}
									else
									{
										buildCost += SimMyRoad(KentikuX, KentikuY + i, PointerIndex - 51, 2);
									}
								}
							}
							else if (KentikuX * 30 - KentikuY * 30 + 30 >= PointerX && 
									KentikuX * 15 + KentikuY * 15 + 15 >= PointerY )
							{
								for (i = 0; i <= KentikuX - KentikuX2; i++)
								{
									if (PointerIndex == 1)
									{
										buildCost += SimRoad(KentikuX - i, KentikuY, 2);
									}
									else
									{
										buildCost += SimMyRoad(KentikuX - i, KentikuY, PointerIndex - 51, 2);
									}
								}
							}

							lg.DrawString("どこまで敷きますか", 8, 240 - 16);

							// The total is the sum times the tool's KentikuHiyou. It is blue when
							// Shikin covers it and red otherwise, and it is drawn against x
							// 232*baseScale.
							if (buildCost * KentikuHiyou[KentikuPointIndex[PointerIndex]] <= Shikin)
							{
								lg.SetColor(0, 36, 170);
							}
							else
							{
								lg.SetColor(205, 26, 39);
							}
							s = MyFormBase.LT("費用 <0>", YEN(buildCost * KentikuHiyou[KentikuPointIndex[PointerIndex]]));
							lg.DrawString(s, (int)(232 * baseScale), 240 - 16, 4);

						}
					}
					else if (PointerIndex == 2)//破壊
					{
						lg.SetColor(205, 26, 39);
						if (KentikuStep == 0)
						{
							lg.DrawString("どこを破壊しますか？", 8, 240 - 16);
							// The cost appears only for points at least 2 tiles inside every map
							// edge.
							if (PointX >= 2 && PointY >= 2 && PointX < MapMaxX - 2 && PointY < MapMaxY - 2)
							{
								s = LT("費用 <0>", YEN(HakaiCost(PointX, PointY)));
								lg.DrawString(s, (int)(232 * baseScale), 240 - 16, 4);
							}
						}
						else
						{
							int sz = 0;
							int hjk = 0;
							int kati = 0;

							// Destroy step 1 uses the same quadrant walk as roads. Only tiles
							// inside the 2-tile border whose MapData/20 equals the start tile's
							// value add their HakaiCost.
							if (KentikuX >= 2 && KentikuY >= 2 && KentikuX < MapMaxX - 2 && KentikuY < MapMaxY - 2)
							{
								kati = MapData[KentikuX][KentikuY];
								if (KentikuX * 30 - KentikuY * 30 + 30 <= PointerX && 
									KentikuX * 15 + KentikuY * 15 + 15 >= PointerY )
								{
									for (i = 0; i <= KentikuY - KentikuY2; i++)
									{
										if (KentikuX >= 2 && KentikuY - i >= 2 && KentikuX < MapMaxX - 2 && KentikuY - i < MapMaxY - 2)
										{
											if (kati / 20 == MapData[KentikuX][KentikuY - i] / 20)
											{
												hjk += HakaiCost( KentikuX, KentikuY - i );
											}
										}
									}
								}
								else if (KentikuX * 30 - KentikuY * 30 + 30 <= PointerX && 
										KentikuX * 15 + KentikuY * 15 + 15 <= PointerY )
								{
									for (i = 0; i <= KentikuX2 - KentikuX; i++)
									{
										if (KentikuX + i >= 2 && KentikuY >= 2 && KentikuX + i < MapMaxX - 2 && KentikuY < MapMaxY - 2)
										{
											if (kati / 20 == MapData[KentikuX + i][KentikuY] / 20)
											{
												hjk += HakaiCost( KentikuX + i, KentikuY );
											}
										}
									}
								}
								else if (KentikuX * 30 - KentikuY * 30 + 30 >= PointerX && 
										KentikuX * 15 + KentikuY * 15 + 15 <= PointerY )
								{
									for (i = 0; i <= KentikuY2 - KentikuY; i++)
									{
										if (KentikuX >= 2 && KentikuY + i >= 2 && KentikuX < MapMaxX - 2 && KentikuY + i < MapMaxY - 2)
										{
											if (kati / 20 == MapData[KentikuX][KentikuY + i] / 20)
											{
												hjk += HakaiCost( KentikuX, KentikuY + i );
											}
										}
									}
								}
								else if (KentikuX * 30 - KentikuY * 30 + 30 >= PointerX && 
										KentikuX * 15 + KentikuY * 15 + 15 >= PointerY )
								{
									for (i = 0; i <= KentikuX - KentikuX2; i++)
									{
										if (KentikuX - i >= 2 && KentikuY >= 2 && KentikuX - i < MapMaxX - 2 && KentikuY < MapMaxY - 2)
										{
											if (kati / 20 == MapData[KentikuX - i][KentikuY] / 20)
											{
												hjk += HakaiCost( KentikuX - i, KentikuY );
											} 
										}
									}
								}
							}

							lg.DrawString("どこまで破壊しますか？", 8, 240 - 16);
							s = LT("費用 <0>", YEN(hjk));
							lg.DrawString(s, (int)(232 * baseScale), 240 - 16, 4);
						}


						lg.SetOrigin(0, 0);


					}
					else
					{
						// Building: neda adds MapNedan over the footprint given by KentikuKatati.
						// Shape 1 adds the tile at X-1, shape 2 the tile at Y-1, and shape 3 the
						// full 2x2 block toward X-1 and Y-1. The total is blue only if it is
						// affordable and CheckBuild returns 0.
						if (PointX >= 2 && PointY >= 2 && PointX < MapMaxX - 2 && PointY < MapMaxY - 2)
						{
							int neda = MapNedan(PointX, PointY);
							if (KentikuKatati[KentikuPointIndex[PointerIndex]] == 1)
							{
								neda += MapNedan(PointX - 1, PointY);
							}
							else if (KentikuKatati[KentikuPointIndex[PointerIndex]] == 2)
							{
								neda += MapNedan(PointX, PointY - 1);
							}
							else if (KentikuKatati[KentikuPointIndex[PointerIndex]] == 3)
							{
								neda += MapNedan(PointX, PointY - 1);
								neda += MapNedan(PointX - 1, PointY);
								neda += MapNedan(PointX - 1, PointY - 1);
							}

							int rg = CheckBuild();

							lg.DrawString(MyFormBase.LT("場所(<0>,<1>)" , "" + PointX + "\t" + PointY), 8, 240 - 16);
							if (KentikuHiyou[KentikuPointIndex[PointerIndex]] + neda <= Shikin && rg == 0)
							{
								lg.SetColor(0, 36, 170);
							}
							else
							{
								lg.SetColor(205, 26, 39);
							}
							s = MyFormBase.LT("計 <0>", YEN(neda + KentikuHiyou[KentikuPointIndex[PointerIndex]])) + "";

							lg.DrawString(s, (int)(232 * baseScale), 240 - 16, 4);

						}
						else
						{
							lg.SetColor(255, 0, 0);
							lg.DrawString("建築範囲外です", 8, 240 - 16);
						}
						lg.SetOrigin(0, 0);
					}
				}
			}

			errorFunc_=11000;
			// The report popup uses a centred 240 px wide area at the bottom.
			lg.SetOrigin(view_.GetGameWidth() / 2 - 120, view_.GetGameHeight() - 240);
			// The report shows only with no form or menu open, ReportTime positive, and pointer
			// mode not 1. It adds 26 px to ui, placing it above the message or selection bars.
			if (ModeForm == 0 && ModeMenu == 0 && ReportTime > 0 && PointerMode != 1)
			{
				ui += 26;
				PosX = 78;
				PosY = 198 - ui + 52;

				lg.DrawImage(imgInterface, 4, 240 - ui, 0, 64, 232, 22);
				xx = 0;
				// xx cycles through 3, 28, 3, 29, changing every 5 ticks of KeyAnimeT; the
				// calendar view passes it as the last DrawHuman argument.
				if ((KeyAnimeT / 5 % 4) == 0)
				{
					xx = 3;
				}
				else if ((KeyAnimeT / 5 % 4) == 1)
				{
					xx = 28;
				}
				else if ((KeyAnimeT / 5 % 4) == 2)
				{
					xx = 3;
				}
				else if ((KeyAnimeT / 5 % 4) == 3)
				{
					xx = 29;
				}

				if (ReportMode == 0)
				{
					lg.SetColor(60, 100, 255);
					lg.DrawString("まとめ", 14, PosY + 7 - 12);
					if (ReportShikin >= 0)
					{
						lg.SetColor(30, 30, 255);
						s = "+" + YEN(ReportShikin);
						lg.DrawString(s, 130, PosY + 7 - 12, 4);
					}
					else
					{
						lg.SetColor(255, 30, 30);
						lg.DrawString(YEN(ReportShikin), 130, PosY + 7 - 12, 4);
					}

					for (i = 0; i < 3; i++)
					{
						lg.DrawImage(imgDataIcon, 142 + 34 * i, PosY - 26 + 19, 16 * i, 16, 16, 16);
					}

					// t is the height revealed by the clip, ReportTime*2-20 kept within 0..50;
					// ReportTime 20 gives 20, 35 or more gives 50, and 10 or less gives 0.
					int t = ReportTime * 2 - 20;
					if (t > 50)
					{
						t = 50;
					}
					if (t < 0)
					{
						t = 0;
					}
					lg.SetClip(0, PosY - 26 + 16 - t, 240, t + 5);

					for (i = 0; i < 3; i++)
					{
						PosX = 150 + 34 * i;
						yy = PosY - 20 - 26 + 19;
						lg.DrawImage(imgMain, PosX - 16, yy, 0, 195, 18, 18);
						lg.DrawImage(imgMain, PosX - 16 + 32 - 16, yy, 56, 195, 16, 18);
						lg.DrawImage(imgMain, PosX - 2, yy + 16, 72, 195, 5, 5);

						DrawYen(lg, 151 + 34 * i, yy + 4, ReportPoint[i], 2, -1);
					}
					lg.ClearClip();
				}
				else
				{
					DrawHuman(lg, 14, PosY - 20, 0, SeifukuKigae[0][0], xx);
					DrawHuman(lg, 34, PosY - 20, 35, SeifukuKigae[1][0], xx);

					lg.SetClip(54, 0, 176, 240);

					// The month columns are shifted left by 50-2*ReportTime, kept within -44..0;
					// ReportTime 30 gives -10, and 47 or more gives -44, about one 42 px column.
					int CalendarStart = 50 - ReportTime * 2;
					if (CalendarStart < -44)
					{
						CalendarStart = -44;
					}
					if (CalendarStart > 0)
					{
						CalendarStart = 0;
					}

					int CalendarMasu = 0 , tReportSeason = 0;

					for (CalendarMasu = 0; CalendarMasu < 5; CalendarMasu++)
					{
						tReportSeason = 0;
						// This is the month number for the column, with 12 wrapped to 0; month 11
						// with CalendarMasu 2 gives 13%12 = 1.
						int tReportSeasonD = (((ReportDay / 4 % 12) + 1 + CalendarMasu) % 12);
						TListMax = 0;

						// Value 8 adds GyouziPoint[2] and turns that month's label red.
						if (tReportSeasonD == 8)
						{			
							TList[TListMax++] = GyouziPoint[2];
							tReportSeason = 1;
						}

						// Calendar entries falling in this column's month are listed if their
						// point is 7, 11 or 15, or 9 once the report year is 3 or higher.
						for (i = 0; i < CalenListMax; i++)
						{
							if (((CalenDay[CalenList[i]] / 4 % 12) + 1) % 12 == tReportSeasonD)
							{
								if (CalenGyouziPoint[CalenList[i]] == 7)
								{
									TList[TListMax++] = CalenGyouziPoint[CalenList[i]];
								}
								if (CalenGyouziPoint[CalenList[i]] == 11)
								{
									TList[TListMax++] = CalenGyouziPoint[CalenList[i]];
								}
								if (ReportDay / 48 + 1 >= 3 && CalenGyouziPoint[CalenList[i]] == 9)
								{
									TList[TListMax++] = CalenGyouziPoint[CalenList[i]];
								}
								if (CalenGyouziPoint[CalenList[i]] == 15)
								{
									TList[TListMax++] = CalenGyouziPoint[CalenList[i]];
								}
							}
						}

						s = "";
						// The label uses the same month as tReportSeasonD but shows 12 instead of
						// 0.
						s = MyFormBase.LT("<0>月", ( ReportDay + CalendarMasu * 4 ) / 4 % 12 + 1);
						if (tReportSeason == 0)
						{
							lg.SetColor(30, 30, 30);
						}
						else
						{
							lg.SetColor(255, 30, 30);
						}
						lg.DrawString(s, 37 + 42 * (1 + CalendarMasu) + CalendarStart, PosY + 7 - 12, 2);

						// Bubbles stack upward with 16 px steps so the last one sits at PosY-28.
						// Each point value 7, 1, 2, 3, 9, 11 or 15 selects its own DrawFuki2 id,
						// and other values draw nothing.
						for (i = 0; i < TListMax; i++)
						{
							if (TList[i] == 7)
							{
								DrawFuki2(lg, 37 + 42 * (1 + CalendarMasu) + CalendarStart,
									PosY - 28 - 16 * (TListMax - 1) + i * 16, 110);
							}
							if (TList[i] == 1)
							{
								DrawFuki2(lg, 37 + 42 * (1 + CalendarMasu) + CalendarStart,
									PosY - 28 - 16 * (TListMax - 1) + i * 16, 75);
							}
							if (TList[i] == 2)
							{
								DrawFuki2(lg, 37 + 42 * (1 + CalendarMasu) + CalendarStart,
									PosY - 28 - 16 * (TListMax - 1) + i * 16, 76);
							}
							if (TList[i] == 3)
							{
								DrawFuki2(lg, 37 + 42 * (1 + CalendarMasu) + CalendarStart,
									PosY - 28 - 16 * (TListMax - 1) + i * 16, 77);
							}
							if (TList[i] == 9)
							{
								DrawFuki2(lg, 37 + 42 * (1 + CalendarMasu) + CalendarStart,
									PosY - 28 - 16 * (TListMax - 1) + i * 16, 115);
							}
							if (TList[i] == 11)
							{
								DrawFuki2(lg, 37 + 42 * (1 + CalendarMasu) + CalendarStart,
									PosY - 28 - 16 * (TListMax - 1) + i * 16, 117);
							}
							if (TList[i] == 15)
							{
								DrawFuki2(lg, 37 + 42 * (1 + CalendarMasu) + CalendarStart, 
									PosY - 28 - 16 * (TListMax - 1) + i * 16, 135);
							}
						}
					}

					lg.ClearClip();
				}
			}

			lg.SetOrigin(0, 0);

			if (surface.GamePad.GetInstance().visibleTouchRange_)
			{
				lg.SetColor(0, 0, 255);
				// When touch ranges are visible, consecutive TDownPo points are joined, and the
				// modulo wraps the last point back to the first to close the outline.
				for (i = 0; i < TDownPo[0].Length; i++)
				{
					lg.DrawLine(TDownPo[0][ i % TDownPo[0].Length ], 
						TDownPo[1][ i % TDownPo[0].Length], 
						TDownPo[0][ (i + 1) % TDownPo[0].Length], 
						TDownPo[1][ (i + 1) % TDownPo[0].Length], 2);
				}
			}



			errorFunc_=11100;
			// Stores this frame's modes for the change checks at the start of the next call.
			ModeFormZenkai = ModeForm;
			MainModeZenkai = MainMode;
		}

		public void _draw2(Graphics g)
		{
		}

		/// <summary>
		/// 吹き出しの描画命令
		/// </summary>
		public static void DrawFukiOLD(Graphics g, int tx, int ty, int TFuki)
		{
			// Bubble width W is FukiWX+18+FukiZWX. The left half comes from source x 0 and is 1 px
			// wider; the right half is taken so that source x 72 is its right edge. For W = 40,
			// the left half is drawn at tx-20 and is 21 px wide, and the right half is drawn at tx
			// from source x 52 and is 20 px wide.
			g.DrawImage(imgMain, tx  - (FukiWX[TFuki] + (18 + FukiZWX[TFuki])) / 2,
				ty  , 0,
				195,  
				(FukiWX[TFuki] + (18 + FukiZWX[TFuki])) / 2 + 1, 18);
			g.DrawImage(imgMain, tx  - (FukiWX[TFuki] + (18 + FukiZWX[TFuki])) / 2  
				+ (FukiWX[TFuki] + (18 + FukiZWX[TFuki]))
				- (FukiWX[TFuki] + (18 + FukiZWX[TFuki])) / 2,
				ty  , 72 - (FukiWX[TFuki] + (18 + FukiZWX[TFuki])) / 2,
				195,
				(FukiWX[TFuki] + (18 + FukiZWX[TFuki])) / 2,
				18);
			// The icon sits 9 px inside the left edge plus FukiZX, and is taken from imgFuki below
			// index 150 or imgFuki2 otherwise, using the same table entries.
			if (TFuki < 150)
			{
				g.DrawImage(imgFuki, tx - (FukiWX[TFuki] + (18 + FukiZWX[TFuki])) / 2 + 9 + FukiZX[TFuki],
				ty  + 4 + FukiZY[TFuki], FukiCX[TFuki], FukiCY[TFuki], FukiWX[TFuki], FukiWY[TFuki]);
			}
			else
			{
				g.DrawImage(imgFuki2, tx - (FukiWX[TFuki] + (18 + FukiZWX[TFuki])) / 2 + 9 + FukiZX[TFuki],
				ty  + 4 + FukiZY[TFuki], FukiCX[TFuki], FukiCY[TFuki], FukiWX[TFuki], FukiWY[TFuki]);
			}
			// A 5x5 tail is drawn under the centre at tx-2, ty+16.
			g.DrawImage(imgMain, tx  - 2, ty  + 16,
				72,
				195,  
				5, 5);

		}
	}



}
