/*
 * Renders one frame of a sub-form, and type_ decides what is drawn: message boxes with a row of
 * select buttons, menus, a save menu, two scrolling sample dialogs, a paged manual, or (type 9)
 * the in-game menu layer with its side menu, status panels, building palette, system menu and help
 * pages. Each visible control is painted and then passed to GameView.AddTouch with its rectangle
 * and an identifying value, so hit areas follow the layout drawn that frame. Selection and scroll
 * state live in static GameForm fields such as StatusX, StatusY, FormX, FormY, FormPageNow,
 * ListMax and List, and the drawing code copies them into select_ and scrollValue_ whenever the
 * two disagree. MenuTime counters grow one step per frame up to 3 to animate panels opening. The
 * type 9 branch ends by calling _draw1_1 through _draw3 in a fixed order, so each later step
 * paints over the earlier ones.
 */
using System;
using System.Collections.Generic;

using main;
using bririlin;
using bririlin.unity;
using bririlin.unity.ui;
using bririlin.unity.form;
using bririlin.unity.surface;


namespace form
{
    using surface;

    public partial class SubForm : MyFormBase
    {
        /// <summary>
        /// Paints one frame for the current type_. Nothing is drawn while untilActiveHide_ is set
        /// or wait_ is still positive; after that a visibility test decides whether this form may
        /// show at all.
        /// </summary>
        private void _draw(Graphics g)
        {
			if (untilActiveHide_ || wait_ > 0) {
				return;
			}
			// A non-menu form that is not on top only draws if the top form has id 4 and is a menu
			// or has the same type_ as this one. For example, a type 1 message beneath another
			// type 1 message still shows, but beneath a type 6 manual it does not. Menus skip this
			// test entirely.
			if (IsMenu() == false && apdat_.IsTopForm(this) == false) {
				bririlin.unity.form.FormBase f = formMan_.GetTopForm();
				if (f.GetId() != 4) {
					return;
				}
				// The top form is handled as a SubForm here because only that class exposes IsMenu
				// and type_ for the comparison.
				SubForm gf = (SubForm)f;
				if (gf.IsMenu() == false && gf.type_ != type_) {
					return;
				}
			} 
            
            // The font is fetched once per frame, and only the message branch uses it, to measure
            // the button labels.
            Font font = g.GetFont(null);
            // メッセージ
            if (type_ == 1 || type_ == 7 || type_ == 2) {
                GameForm.DrawWindow(g, 200, 110, 0, "メッセージ");

                GameForm.DrawBox(g, 26, 90, 213, 148);
				TextLayout.Draw(g, text_, 26, 105, 187, 32, Graphics.GetColorOfRGB(6, 6,6), 6, 34);

                // Type 7 hides its buttons until saveState_ reaches 2, while types 1 and 2 always
                // show them.
                if (type_ != 7 || saveState_ == 2) {
					// w ends as the widest label plus 2, so every button gets the same width and
					// the highlight bars line up across the row.
					float w = 0;
					for (int i1 = 0 ; i1 < selectButtons_.Length ; i1++) {
						float wid = font.StringWidthF(selectButtons_[i1]);
						if (w < wid) {
							w = wid;
						}
					}
					w += 2;
					
					for (int i1 = 0 ; i1 < selectButtons_.Length ; i1++) {
						// Buttons are 65 px apart and centred on x = 120, using integer
						// arithmetic. With 2 buttons, (2 - 1) * 65 / 2 = 32, so the centres are 88
						// and 153. With 3 buttons the centres are 55, 120 and 185.
						int x = 120 - (selectButtons_.Length - 1) * 65 / 2 + i1 * 65;
	                    // The selected button gets a yellow bar that reaches 9 px past the label
	                    // on each side. The touch area added below reaches only 5 px past it.
	                    if (i1 == select_) {
	                        g.SetColor(Graphics.GetColorOfRGB(254, 255, 71));
	                        g.FillRect(x - w / 2 - 5 - 4, 153, w + 10 + 8, 16);
						}
						g.SetColor(Graphics.GetColorOfRGB(7, 7, 7));
						g.DrawString(selectButtons_[i1], x, 155, 2);
	                    // A lone button registers a touch with no rectangle. With several buttons,
	                    // each gets its own area whose value is 131072 combined with the button
	                    // index, so the touched index can be read back.
	                    if (selectButtons_.Length == 1) {
	                        GameView.AddTouch(2);
	                    }
	                    else {
	                        GameView.AddTouch(g, 2, (int)(x - w / 2 - 5), 154, (int)(w + 10), 14, 131072 | i1);
	                    }
					}
                }
			} 
            else if (type_ == 3) {
                // Types 3 and 4 both go through DrawMenu and differ only in its second argument.
                DrawMenu(g, 0);
			} 
            else if (type_ == 4) {
                DrawMenu(g, 1);
			}
            else if (type_ == TYPE_SAVE_MENU) {
                // Before the three save choices are drawn, a touch area far larger than any screen
                // is registered, starting at -1000,-1000 and 2000 px wide and high. A touch
                // anywhere is therefore reported with value 22, in addition to the menu rows.
                GameView.AddTouch(
                        g,
                        4,
                        -1000,
                        -1000,
                        2000,
                        2000,
                        22);
                string[] s1 = { "続きから", "最初から", "削除する" };
                // The save list is drawn at 150,160, and GameForm.StatusY gives the highlighted
                // row.
                DrawMenu(g, s1, 150, 160, GameForm.StatusY);
			} 
            else if (type_ == 0 || type_ == 5) {
            }
            // ダイアログのサンプル
            else if (type_ == TYPE_TEST) {
                // KeyAnimeT is a shared counter that this branch advances once per frame. The
                // arrow and cursor offsets in other branches read the same counter.
                GameForm.KeyAnimeT++;
                GameForm.DrawWindow(g, 220, 170, 11, "ダイアログ " + (GameForm.FormX + 1));
                // The arrows are touchable only while the form is active. frame_ % 20 / 5 steps
                // through 0, 1, 2, 3 every five frames, so the left arrow drifts left and the
                // right arrow drifts right by up to 3 px.
                if (Active()) {
                    GameView.AddTouch(g, 1, 34 - frame_ % 20 / 5, 54, apdat_.resCom_.seb[0], 3, 16);
                    GameView.AddTouch(g, 1, 203 + frame_ % 20 / 5, 54, apdat_.resCom_.seb[0], 1, 18);
                }
                
				GameForm.DrawBox(g, 17, 85, 219, 195);
                g.SetColor(159, 189, 255);
                // The highlight follows the visible row StatusY (0 to 5), not the list index. Each
                // row is 16 px below the previous one.
                g.FillRect(24, 106 + 16 * GameForm.StatusY - 13, 189, 14);

                //List[]を使ってスクロールさせます。
                if ( GameForm.StatusY != select_ - scrollValue_ || GameForm.FormY != scrollValue_) {
                    scrollValue_ = GameForm.FormY;
                    select_ = GameForm.StatusY + scrollValue_;
                }
				g.SetColor(30, 30, 30);
                // At most six rows are shown, starting at FormY and stopping at ListMax. A short
                // list leaves the lower rows blank and without touch areas.
                for (int i1 = 0 ; i1 < 6 ; i1++) {
                    if (GameForm.FormY + i1 < GameForm.ListMax) {
						g.DrawString("リスト " + GameForm.List[GameForm.FormY + i1], 28, 106 + 16 * i1 - 12);
                        // In 131072 | scrollValue_ + i1 the addition binds before the OR, so the
                        // value carries the absolute index scrollValue_ + i1.
                        GameView.AddTouch(g, 11, 24, 106 + 16 * i1 - 13 - 2, 189, 16, 131072 | scrollValue_ + i1, TouchOption.Create(16).Margin(20, 20, 0, 0));
                    }
                }
                // The scrollbar touch receives ListMax and the visible count 6, which it needs to
                // map the bar to a scroll range.
                GameView.AddTouch(g, 12, 219, 86, 3, 107 , 262144, TouchOption.Create(GameForm.ListMax, 6, 131072));
			}
            // TEST2 ダイアログ２のサンプル
            else if (type_ == TYPE_TEST2) {
                // Second sample dialog. Here FormY picks one of two fixed pages instead of
                // scrolling a list, and the closing scrollbar touch is given 2 with 1 visible.
                GameForm.KeyAnimeT++;
                GameForm.DrawWindow(g, 220, 170, 11, "ダイアログ弐 " + (GameForm.FormX + 1));
                if (Active()) {
                    GameView.AddTouch(g, 1, 34 - frame_ % 20 / 5, 54, apdat_.resCom_.seb[0], 3, 16);
                    GameView.AddTouch(g, 1, 203 + frame_ % 20 / 5, 54, apdat_.resCom_.seb[0], 1, 18);
                }
                //List[]を使ってスクロールさせます。
                if ( GameForm.StatusY != select_ - scrollValue_ || GameForm.FormY != scrollValue_) {
                    scrollValue_ = GameForm.FormY;
                    select_ = GameForm.StatusY + scrollValue_;
                }

				GameForm.DrawBox(g, 17, 85, 219, 195);
                // Page 0 has three text rows at y 120, 136 and 152, and its highlight is drawn at
                // 120 + 16 * StatusY - 1.
                if (GameForm.FormY == 0) {
                    g.SetColor(159, 189, 255);
                    g.FillRect(80, 120 + 16 * GameForm.StatusY - 1, 130, 14);
                    if ( GameForm.StatusY != select_ - scrollValue_ || GameForm.FormY != scrollValue_) {
                        scrollValue_ = GameForm.FormY;
                        select_ = GameForm.StatusY + scrollValue_;
                    }
					g.SetColor(30, 30, 30);
					g.DrawString("最初の行", 150, 120, 2);
					g.DrawString("その " + (GameForm.SetSeifukuIndex[0] + 1), 150, 136, 2);
					g.DrawString("その " + (GameForm.SetSeifukuIndex[1] + 1), 150, 152, 2);
                    g.SetColor(255, 128, 128);
                    g.FillRect(100, 123, 20, 20);
                    // Touch areas are paired beside rows 1 and 2, carrying 131073 and 131074.
                    // KeyAnimeT / 4 % 3 nudges the left one left and the right one right by 0 to 2
                    // px.
                    GameView.AddTouch(g, 28, 100 - GameForm.KeyAnimeT / 4 % 3, 123, 20, 20, 131073, TouchOption.Create(4).ExtendValues(65552));

                    GameView.AddTouch(g, 27, 180 + GameForm.KeyAnimeT / 4 % 3, 123, 60, 36, 131073, TouchOption.Create(4).ExtendValues(65554).Margin(10, 50 , 0, 0));

                    GameView.AddTouch(g, 28, 100 - GameForm.KeyAnimeT / 4 % 3, 139, 60, 36, 131074, TouchOption.Create(4).ExtendValues(65552).Margin(50, -10, 0, 0));

                    GameView.AddTouch(g, 27, 180 + GameForm.KeyAnimeT / 4 % 3, 139, 60, 36, 131074, TouchOption.Create(4).ExtendValues(65554).Margin(10, 50 , 0, 0));
                } else {
                    g.SetColor(159, 189, 255);
                    // Page 1 rows sit at 90, 106, 142 and 158, leaving a 20 px gap after the
                    // second row, so the highlight adds 20 once StatusY is above 1. For example,
                    // StatusY 1 gives a bar at 105 and StatusY 2 gives one at 141.
                    if (GameForm.StatusY <= 1) {
                        g.FillRect(70, 90 + 16 * GameForm.StatusY - 1, 100, 14);
                    } else {
                        g.FillRect(70, 110 + 16 * GameForm.StatusY - 1, 100, 14);
                    }
					g.SetColor(30, 30, 30);
					g.DrawString("二ページ 1", 120, 90, 2);
					g.DrawString("二ページ 2", 120, 90 + 16, 2);
					g.DrawString("二ページ 3", 120, 142, 2);
					g.DrawString("二ページ 4", 120, 158, 2);
                    // Each page 1 row registers a touch whose value is 131072 ORed with
                    // scrollValue_ plus the row number, because the addition happens first.
                    GameView.AddTouch(g, 11, 24, 90 - 2, 189, 16, 131072 | scrollValue_, TouchOption.Create(16).Margin(20, 20, 0, 0));
                    
                    GameView.AddTouch(g, 2, 24, 88 + 16 , 189, 16, 131072 | scrollValue_ + 1, TouchOption.Create(16).Margin(20, 20, 0, 0));
                    
                    GameView.AddTouch(g, 3, 24, 140, 189, 16, 131072 | scrollValue_ + 2, TouchOption.Create(16).Margin(20, 20, 0, 0));
                    
                    GameView.AddTouch(g, 3, 24, 156, 189, 16, 131072 | scrollValue_ + 3, TouchOption.Create(16));
                }
                GameView.AddTouch(g, 12, 219, 86, 3, 107 , 262144, TouchOption.Create(2, 1, 131072));
			} 
            // 遊び方
            else if (type_ == 6) {
		        // The manual title shows page_ + 1 out of manualTexts_.Length. The arrows sway
		        // with frame_ in the same way as in the sample dialogs.
		        apdat_.DrawWindow(g, 180, 180, 0, "遊び方 " + (page_ + 1) + "/" + apdat_.manualTexts_.Length);
                apdat_.resCom_.seb[0].DrawFrame(g, 64 - frame_ % 20 / 5, 37, apdat_.resCom_.img, 3, -1);
                apdat_.resCom_.seb[0].DrawFrame(g, 173 + frame_ % 20 / 5, 37, apdat_.resCom_.img, 1, -1);
                apdat_.DrawBox(g, 37, 55, 203, 202);
                // The last page shows a fixed about text, and every other page is drawn by
                // textLay_.
                if (page_ == apdat_.manualTexts_.Length - 1) {
		            g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
		            g.DrawString("このゲームについて", 120, 70, 2);
		            g.DrawString("THE サンプル", 120, 162, 2);
		            g.DrawString("for ミナトランド", 120, 178, 2);
                } else {
                    textLay_.Draw(g, 48, 70);
                }
			} 
            else if (type_ == 9) {
                // i0 and j0 are reused below as the top-left corner of each status panel.
                int i0 = 6;
                int j0 = 24;
                
			    // Saves the current origin so the side menu and status panels can be drawn in
			    // screen coordinates. The origin is restored after the ModeMenu block, so the
			    // ModeForm sections that follow draw relative to the caller's origin again.
			    int x0 = g.GetOriginX();
			    int y0 = g.GetOriginY();
                g.SetOrigin(0, 0);
                    // TSubMenuX and TSubMenuY are cleared every frame and set only while the side
                    // menu is drawn. The ModeForm 6 system menu reads them to place itself.
                    TSubMenuX = 0;
                    TSubMenuY = 0;
                    // With ModeMenu 1 the side menu draws six entries, scaled by r = 130 percent.
                    if (GameForm.ModeMenu == 1) {
                        // Linear filtering is switched off so the scaled menu sprites stay sharp.
                        // It is set back from save_.ints[3] once the entries are drawn.
                        canvas_.SetLinearFilterEnable(false);
						string[] s1 = { "建築", "運営", "校内", "一覧", "ﾏｯﾌﾟ", "ｼｽﾃﾑ" };

                        // MenuTime[0] runs 1, 2, 3 and then stays at 3. Sizes multiplied by
                        // MenuTime[0] / 3 therefore grow from a third to full size over the first
                        // three frames.
                        GameForm.MenuTime[0]++;
                        if (GameForm.MenuTime[0] > 3) {
                            GameForm.MenuTime[0] = 3;
                        }
                        int x = 4, y = 27 + 0, r = 130;
                        g.SetColor(83, 54, 13);
                        // The operators apply left to right. At MenuTime 1 the outer width is 62 *
                        // 130 / 100 = 80, times 1, divided by 3, which gives 26. At MenuTime 3 the
                        // width is 80.
                        g.DrawRect(x, y - 0 - 1, 62 * r / 100* GameForm.MenuTime[0] / 3, 122 * r / 100 * GameForm.MenuTime[0] / 3);
                        g.SetColor(157, 101, 24);
                        g.DrawRect(x + 1, y - 0, (61 * r / 100 - 1) * GameForm.MenuTime[0] / 3, (119 * r / 100 + 2) * GameForm.MenuTime[0] / 3);
						
                        // Registers a touch with no rectangle and value 22 before the per-entry
                        // touches are added.
                        GameView.AddTouch(4, 22, TouchOption.Create(2));
                        for (int i1 = 0 ; i1 < s1.Length ; i1++) {
                            g.DrawScaledImage(GameForm.imgMain, x + 1 * r / 100, y + 20 * r / 100 * i1, 56 * r / 100 * GameForm.MenuTime[0] / 3, 20 * r / 100 * GameForm.MenuTime[0] / 3, 0, 10, 56 * GameForm.MenuTime[0] / 3, 20 * GameForm.MenuTime[0] / 3);
                            g.DrawScaledImage(GameForm.imgMain, x + 56 * r / 100, y + 20 * r / 100 * i1, 6 * r / 100 * GameForm.MenuTime[0] / 3, 20 * r / 100 * GameForm.MenuTime[0] / 3, 67, 10, 6 * GameForm.MenuTime[0] / 3, 20 * GameForm.MenuTime[0] / 3);
                            // Each entry is 26 px tall (20 * 130 / 100), and its touch reports
                            // 786432 combined with the entry index.
                            GameView.AddTouch(g, 8, x + 1 * r / 100, y + 20 * r / 100 * i1, 56 * r / 100, 20 * r / 100, 786432 | i1 );
						}
                        // The submenu anchor sits just right of the list, at x = 4 + 78 + 2 = 84.
                        // Its y follows the selected entry, so MenuSubY 2 gives 27 + 52 = 79.
                        TSubMenuX = x + 60 * r / 100 + 2;
                        TSubMenuY = y + 20 * r / 100 * GameForm.MenuSubY;
                        g.SetColor(159, 189, 255);
                        g.DrawScaledImage(GameForm.imgMain, x + 1 * r / 100, y + 20 * r / 100 * GameForm.MenuSubY, 55 * r / 100, 20 * r / 100, 0, 30, 55, 20);
                        g.DrawScaledImage(GameForm.imgMain, x + 56 * r / 100 , y + 20 * r / 100 * GameForm.MenuSubY, 5 * r / 100, 20 * r / 100, 67, 30, 5, 20);
                        for (int i1 = 0 ; i1 < s1.Length ; i1++) {
                            g.DrawScaledImage(GameForm.imgMain, x + 4, y + 3 + 20 * r / 100 * i1, 19 * r / 100, 16 * r / 100, 0 + 19 * i1, 68, 19, 16);
                            // The label of the selected entry is drawn light, and the others dark
                            // brown.
                            if (GameForm.MenuSubY == i1) {
                                g.SetColor(242, 241, 239);
                            } else {
                                g.SetColor(60, 40, 10);
                            }
                            g.DrawString(LF("11,+12,,2"), s1[i1], x + 41, y + 20 + 20 * r / 100 * i1 - 12);
                            // Entries flagged with 1 in MenuNew get an extra small marker beside
                            // their icon.
                            if (GameForm.MenuNew[i1] == 1) {
                                g.DrawImage(GameForm.imgMain, x + 6, y + 24 + 20 * r / 100 * i1 - 11, 73, 157, 19, 10);
                            }
						}
						
                        canvas_.SetLinearFilterEnable(apdat_.save_.ints[3] == 1);
                        // ModeForm 0 adds a bouncing cursor beside the selected entry and the
                        // status panels near the bottom.
                        if (GameForm.ModeForm == 0) {
                            g.DrawImage(GameForm.imgMain, x + 40 * r / 100 + GameForm.KeyAnimeT / 6 % 2 + 17, 
											y + 8 + 20 * r / 100 * GameForm.MenuSubY, 66, 0, 16, 10);
                            // A non-negative ZyugyoZikkoIndex shows an event panel 50 px above the
                            // bottom edge. On screens 240 px high or less, the panel moves from x
                            // 6 to x 76.
                            if (GameForm.ZyugyoZikkoIndex >= 0) {
                                i0 = 6;
                                j0 = view_.GetGameHeight() - 50;
                                if (view_.GetGameHeight() <= 240) {
                                    i0 = 76;
                                }
                                // Six nested rectangles, each one pixel smaller or offset, build
                                // the bevelled border before the panel's image and text. The same
                                // border is repeated for the right-hand panels.
                                g.SetColor(83, 54, 13);
                                g.FillRect(i0, j0, 75, 23);
                                g.SetColor(224, 222, 178);
                                g.FillRect(i0, j0, 74, 22);
                                g.SetColor(157, 101, 24);
                                g.FillRect(i0 + 1, j0 + 1, 73, 21);
                                g.SetColor(254, 252, 208);
                                g.FillRect(i0 + 1, j0 + 1, 72, 20);
                                g.SetColor(210, 136, 32);
                                g.FillRect(i0 + 2 , j0 + 2, 70, 18);
                                g.SetColor(255, 255, 255);
                                g.FillRect(i0 + 2 + 1, j0 + 2 + 1, 68, 16);
		                        g.DrawImage(GameForm.imgMain, i0 + 3 + 1, j0 + 3 + 1, 0, 52, 66, 15);
                                g.SetColor(51, 26, 89);
		                        g.DrawString(LF("11,,+1"), "行事準備中", i0 + 8, j0 + 5);
                                // The person drawn just above the panel is chosen by
                                // ZyugyoZikkoHuman, using that person's face and body.
                                GameForm.DrawHuman(g, i0 + 5, j0 - 27, (int)GameForm.HumanFace[GameForm.ZyugyoZikkoHuman], GameForm.HumanBody(GameForm.ZyugyoZikkoHuman), 3);
                            }
                        }
                        if (GameForm.ModeForm == 0) {
                            int ofsy = 0;
                            int bukatu = -1;
                            int bukaTotal = 0;
                            // Scans all HumanMax people for those meeting every listed condition.
                            // bukatu ends as the club of the last match in index order. It stays
                            // -1 when nobody matches, which hides the club panel.
                            for (int i11 = 0 ; i11 < GameForm.HumanMax ; i11++) {
                                if (GameForm.HumanEnabled[i11] > 0 && GameForm.HumanSyurui[i11] == 0 && 
                                       GameForm.HumanBukatu[i11] > 0 && 
                                       GameForm.HumanData[i11][1] > 0 && 
                                       GameForm.HumanData[i11][4] == 2) {
                                    bukatu = GameForm.HumanBukatu[i11];
                                    bukaTotal++;
                                }
                            }
                            // Right-hand panels stack upward, and each one drawn adds 26 to ofsy.
                            // With a game height of 320, the first panel is at y 270, the second
                            // at 244 and the third at 218.
                            if (bukatu > 0) {
                                i0 = view_.GetGameWidth() - 156 - view_.GetSideSoftWidth();
                                j0 = view_.GetGameHeight() - 50 - ofsy;
                                g.SetColor(83, 54, 13);
                                g.FillRect(i0, j0, 151, 23);
                                g.SetColor(224, 222, 178);
                                g.FillRect(i0, j0, 150, 22);
                                g.SetColor(157, 101, 24);
                                g.FillRect(i0 + 1, j0 + 1, 149, 21);
                                g.SetColor(254, 252, 208);
                                g.FillRect(i0 + 1, j0 + 1, 148, 20);
                                g.SetColor(210, 136, 32);
                                g.FillRect(i0 + 2 , j0 + 2, 146, 18);
                                g.SetColor(255, 255, 255);
                                g.FillRect(i0 + 2 + 1, j0 + 2 + 1, 144, 16);
                                g.DrawImage(GameForm.imgMain, i0 + 3 + 1, j0 + 3 + 1, 0, 52, 71, 15);
                                g.DrawImage(GameForm.imgMain, i0 + 3 + 71 + 1, j0 + 3 + 1, 0, 52, 72, 15);
                               	// The club icon comes from a 10-column sheet of 20 px cells. For
                               	// example, icon 23 is column 3, row 2, at source x 60, y 40.
                               	g.DrawImage(GameForm.imgBill[16], i0 + 10 + 1 - 2, j0 + 5 + 12 - 17,
                                                                     20 * (GameForm.BukatuIcon[bukatu] % 10),
                                                                     20 * (GameForm.BukatuIcon[bukatu] / 10),
                                                                     20, 20);
                                g.SetColor(51, 26, 89);
		                        g.DrawString(LF("10,-2,+2"), LT("<0> 遠征中", LT(GameForm.BukatuName[bukatu])),
                                        i0 + 10 + 1 + 20 + 4, j0 + 5);
                                ofsy += 26;
                            }
                            // The item panel appears only while ItemMakeNow is positive, and it
                            // goes above the club panel when both are shown.
                            if (GameForm.ItemMakeNow > 0) {
                                i0 = view_.GetGameWidth() - 156 - view_.GetSideSoftWidth();
                                j0 = view_.GetGameHeight() - 50 - ofsy;
                                g.SetColor(83, 54, 13);
                                g.FillRect(i0, j0, 151, 23);
                                g.SetColor(224, 222, 178);
                                g.FillRect(i0, j0, 150, 22);
                                g.SetColor(157, 101, 24);
                                g.FillRect(i0 + 1, j0 + 1, 149, 21);
                                g.SetColor(254, 252, 208);
                                g.FillRect(i0 + 1, j0 + 1, 148, 20);
                                g.SetColor(210, 136, 32);
                                g.FillRect(i0 + 2 , j0 + 2, 146, 18);
                                g.SetColor(255, 255, 255);
                                g.FillRect(i0 + 2 + 1, j0 + 2 + 1, 144, 16);
                                g.DrawImage(GameForm.imgMain, i0 + 3 + 1, j0 + 3 + 1, 0, 52, 71, 15);
                                g.DrawImage(GameForm.imgMain, i0 + 3 + 71 + 1, j0 + 3 + 1, 0, 52, 72, 15);
                                g.SetColor(51, 26, 89);
		                        g.DrawString(LF("11,-2,+1"), LT("<0>の制作", LT(GameForm.ItemName[GameForm.ItemMakeIndex])),
                                        i0 + 10 + 1, j0 + 5);
		                        // Progress is an integer percent, right-aligned near x + 140. For
		                        // example, ItemMakeNow 37 of ItemMakeMax 120 gives 3700 / 120 =
		                        // 30%.
		                        g.DrawString(LF("11,,+1"), (GameForm.ItemMakeNow * 100 / GameForm.ItemMakeMax) + "%", i0 + 140, j0 + 5, 4);
                                ofsy += 26;
                            }
                            // The research panel follows the same layout and percent rule using
                            // KenkyuNow and KenkyuMax. An animated figure driven by FormTime / 3
                            // sits at its right end.
                            if (GameForm.KenkyuNow > 0) {
                                i0 = view_.GetGameWidth() - 156 - view_.GetSideSoftWidth();
                                j0 = view_.GetGameHeight() - 50 - ofsy;
                                g.SetColor(83, 54, 13);
                                g.FillRect(i0, j0, 151, 23);
                                g.SetColor(224, 222, 178);
                                g.FillRect(i0, j0, 150, 22);
                                g.SetColor(157, 101, 24);
                                g.FillRect(i0 + 1, j0 + 1, 149, 21);
                                g.SetColor(254, 252, 208);
                                g.FillRect(i0 + 1, j0 + 1, 148, 20);
                                g.SetColor(210, 136, 32);
                                g.FillRect(i0 + 2 , j0 + 2, 146, 18);
                                g.SetColor(255, 255, 255);
                                g.FillRect(i0 + 2 + 1, j0 + 2 + 1, 144, 16);
                                g.DrawImage(GameForm.imgMain, i0 + 3 + 1, j0 + 3 + 1, 0, 52, 71, 15);
                                g.DrawImage(GameForm.imgMain, i0 + 3 + 71 + 1, j0 + 3 + 1, 0, 52, 72, 15);
                                g.SetColor(51, 26, 89);
		                        g.DrawString(LF("11,-2,+1"), GameForm.KenkyuName(GameForm.KenkyuMode, GameForm.KenkyuIndex),
                                        i0 + 10 + 1, j0 + 5);
		                        g.DrawString(LF("11,+2,+1"), (GameForm.KenkyuNow * 100 / GameForm.KenkyuMax) + "%", i0 + 140, j0 + 5, 4);
		                        GameForm.DrawGariben(g, i0 + 112, j0 - 16, GameForm.FormTime / 3);
                                ofsy += 26;
                            }
                        }
				        // These two buttons near the right edge are drawn 50 px in from the game
				        // width and scaled from 215 px sources down to 43 px, a fifth. They are
				        // drawn and touchable only when GameDefines.isshowbutton is set.
				        Image img = apdat_.resCom_.img[101];
				        int x1 = view_.GetGameWidth() - 50;
				        Image img2 = apdat_.resCom_.img[99];
                        
                        if (GameDefines.isshowbutton)
                        {
                            g.DrawScaledImage(img, x1, 70, 43, 43, 0, 0, 215, 215);
                            GameView.AddTouch(g, 4, x1, 70, 43, 43, 1245184);

                            g.DrawScaledImage(img2, x1, 120, 43, 43, 0, 0, 215, 215);
                            GameView.AddTouch(g, 4, x1, 120, 43, 43, 1114112);
                        }
                    } // if ModeMenu
                    // Restores the origin saved before the side menu.
                    g.SetOrigin(x0, y0);

                    errorFunc_ = 54000 / 5;
                    // ModeForm 1 draws the building palette: a grid of two columns and three rows,
                    // tabs above it, a scrollbar on its right and an info bar at the bottom.
                    if (GameForm.ModeForm == 1){
                        int x = 50, y = 27 + 0;
                        int cx = 64, cy = 48;
                        // MenuTime[1] animates the palette contents in the same way that
                        // MenuTime[0] animates its frame.
                        GameForm.MenuTime[1]++;
                        if (GameForm.MenuTime[1] > 3) {
                            GameForm.MenuTime[1] = 3;
                        }

                        // Copies the three class limits into KentikuBillMax for the entries
                        // registered at points 70, 71 and 72. This happens before the list is
                        // filtered and the counts are drawn.
                        for (int i1 = 0 ; i1 < 3 ; i1++) {
                            GameForm.KentikuBillMax[GameForm.KentikuPointIndex[70 + i1]] = GameForm.SchoolClassMax[i1];
                        }
                        // List is rebuilt every frame from entries on the current tab FormX whose
                        // KentikuEnabled is at least 3. Mode 1 entries only qualify while their
                        // placed count is below the class limit for their point.
                        GameForm.ListMax = 0;
				        for (int i1 = 0 ; i1 < GameForm.KentikuMax ; i1++) {
                            if (GameForm.KentikuEnabled[i1] >= 3 && 
                                           GameForm.KentikuFormX[i1] == GameForm.FormX) {
                                if (GameForm.KentikuMode[i1] != 1 || 
                                        (GameForm.KentikuMode[i1] == 1 && GameForm.KaishaPListMax[GameForm.KentikuPoint[i1]] < GameForm.SchoolClassMax[GameForm.KentikuPoint[i1]-70])) {
				                    GameForm.List[GameForm.ListMax++] = i1;
                                }
                            }
                        }
                        // FormPageMax stays 0 for six entries or fewer. Above that it is (ListMax
                        // - 6) / 2 + ListMax % 2, so 9 entries give 1 + 1 = 2 and 8 entries give
                        // 1.
                        GameForm.FormPageMax = 0;
                        if (GameForm.ListMax > 6) {
                            GameForm.FormPageMax = (GameForm.ListMax - 6) / 2 + GameForm.ListMax % 2;
                        }
				        // Cell i1 sits in column i1 % 2 and row i1 / 2, with a pitch of 69 by 52
				        // px. Cell 3, for example, starts at x 122, y 102 relative to the origin.
				        // The shown entry is List[FormPageNow * 2 + i1], so one page step scrolls
				        // by one row of two.
				        for (int i1 = 0 ; i1 < 6 ; i1++) {
                            int alpha = 190;
                            // The cell background is blended at alpha 190. The render mode is
                            // reset right after, otherwise the borders and everything drawn later
                            // would blend as well.
                            g.SetRenderMode(1, alpha, 255 - alpha);
                            g.SetColor(247, 247, 247);
                            g.FillRect(x + 3 + (cx + 5) * (i1 % 2),
                                         y + 22 + 1 + (cy + 4) * (i1 / 2),
                                        (cx + 4) * GameForm.MenuTime[1] / 3,
                                        (cy + 3) * GameForm.MenuTime[1] / 3);
                            g.SetRenderMode(0, 255, 0);
                            
                            g.SetColor(185, 119, 28);
                            g.DrawRect(x + 2 + (cx + 5) * (i1 % 2),
                                        y + 22 + (cy + 4) * (i1 / 2),
                                        (cx + 5)* GameForm.MenuTime[1] / 3,
                                        (cy + 5)* GameForm.MenuTime[1] / 3);
                            g.SetColor(210, 136, 32);
                            g.DrawRect(x + 3 + (cx + 5) * (i1 % 2),
                                         y + 22 + 1 + (cy + 4) * (i1 / 2),
                                        (cx + 3)* GameForm.MenuTime[1] / 3,
                                        (cy + 3)* GameForm.MenuTime[1] / 3);
                            g.SetColor(160, 131, 90);
                            g.DrawRect(x + 4 + (cx + 5) * (i1 % 2),
                                         y + 22 + 2 + (cy + 4) * (i1 / 2),
                                        (cx + 1)* GameForm.MenuTime[1] / 3,
                                        (cy + 1)* GameForm.MenuTime[1] / 3);
                            // Only cells that hold an entry get the full drawing, and their touch
                            // carries 131072 with scrollValue_ * 2 + i1. Empty cells still
                            // register a touch with the same value, but without the option.
                            if (GameForm.ListMax > GameForm.FormPageNow * 2 + i1) {
				                GameView.AddTouch(g, 11, x + 3 + (cx + 5) * (i1 % 2),
						                     y + 22 + 1 + (cy + 4) * (i1 / 2),
                                                cx + 4, cy + 3,
								                    131072 | scrollValue_ * 2 + i1,
						                    TouchOption.Create(16).Margin(0,0,0,0));
                                // Clipping keeps each preview inside its cell, and the clip is
                                // cleared once the cell is finished.
                                g.SetClip(x + 3 + 2 + (cx + 5) * (i1 % 2),
                                         y + 22 + 3 + (cy + 4) * (i1 / 2),
                                        cx * GameForm.MenuTime[1] / 3,
                                        cy * GameForm.MenuTime[1] / 3);
                                // KentikuGraph picks the preview. Non-negative values draw a
                                // building sample shifted by KentikuZX and KentikuZY. The listed
                                // negative codes draw a fixed 60 by 29 sprite from one of the
                                // sheets. Codes -12, -13 and -14 use the entry's own source
                                // rectangle from KentikuShort and its size from KentikuHX and
                                // KentikuHY, aligned to the cell bottom. Any other code shows the
                                // name as text.
                                if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i1]] >= 0) {
                                    GameForm.DrawBillSample(g, x + 3 + 2 + (cx + 5) * (i1 % 2) + 2 - GameForm.KentikuZX[GameForm.List[GameForm.FormPageNow * 2 + i1]],
                                             y + 22 + 3 + (cy + 4) * (i1 / 2) + 12 + 8 - GameForm.KentikuZY[GameForm.List[GameForm.FormPageNow * 2 + i1]],
                                            GameForm.List[GameForm.FormPageNow * 2 + i1]);
				                } 
                                else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i1]] == -1) {
					                g.DrawImage(GameForm.imgRoad[0], x + 3 + 2 + 2 + (cx + 5) * (i1 % 2),
						                     y + 22 + 3 + (cy + 4) * (i1 / 2) + 48 - 2 - 30, 
						                             0, 29, 60, 29);
				                }
                                else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i1]] == -2) {
					                g.DrawImage(GameForm.imgRoad[0], x + 3 + 2 + 2 + (cx + 5) * (i1 % 2),
						                     y + 22 + 3 + (cy + 4) * (i1 / 2) + 48 - 2 - 30, 
						                             60, 116, 60, 29);
				                } 
                                else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i1]] == -3) {
					                g.DrawImage(GameForm.imgRoad[1], x + 3 + 2 + 2 + (cx + 5) * (i1 % 2),
						                     y + 22 + 3 + (cy + 4) * (i1 / 2) + 48 - 2 - 30, 
						                             60, 0, 60, 29);
				                }
                                else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i1]] == -5) {
					                g.DrawImage(GameForm.imgRoad[0], x + 3 + 2 + 2 + (cx + 5) * (i1 % 2),
						                     y + 22 + 3 + (cy + 4) * (i1 / 2) + 48 - 2 - 30, 
						                             0, 116, 60, 29);
				                }
                                else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i1]] == -6) {
					                g.DrawImage(GameForm.imgRoad[3], x + 3 + 2 + 2 + (cx + 5) * (i1 % 2),
						                     y + 22 + 3 + (cy + 4) * (i1 / 2) + 48 - 2 - 30, 
						                             0, 0, 60, 29);
				                }
                                else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i1]] == -7) {
					                g.DrawImage(GameForm.imgRoad[4], x + 3 + 2 + 2 + (cx + 5) * (i1 % 2),
						                     y + 22 + 3 + (cy + 4) * (i1 / 2) + 48 - 2 - 30, 
						                             0, 0, 60, 29);
				                }
                                else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i1]] == -8) {
					                g.DrawImage(GameForm.imgRoad[0], x + 3 + 2 + 2 + (cx + 5) * (i1 % 2),
						                     y + 22 + 3 + (cy + 4) * (i1 / 2) + 48 - 2 - 30, 
						                             0, 29, 60, 29);
				                }
                                else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i1]] == -9) {
					                g.DrawImage(GameForm.imgSeason, x + 3 + 2 + 2 + (cx + 5) * (i1 % 2),
						                     y + 22 + 3 + (cy + 4) * (i1 / 2) + 48 - 2 - 30, 
						                             60, 121, 60, 29);
				                }
                                else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i1]] == -12) {
                                    g.DrawImage(GameForm.imgSeason, 
                                                x + 3 + 2 + 2 + (cx + 5) * (i1 % 2),
                                                y + 22 + 3 + (cy + 4) * (i1 / 2) + 48 - 2 - GameForm.KentikuHY[GameForm.List[GameForm.FormPageNow * 2 + i1]], 
                                                (int)GameForm.KentikuShort[GameForm.List[GameForm.FormPageNow * 2 + i1]][0],
                                                (int)GameForm.KentikuShort[GameForm.List[GameForm.FormPageNow * 2 + i1]][1],
                                                GameForm.KentikuHX[GameForm.List[GameForm.FormPageNow * 2 + i1]],
                                                GameForm.KentikuHY[GameForm.List[GameForm.FormPageNow * 2 + i1]]);
				                }
                                else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i1]] == -13) {
				                    g.DrawImage(GameForm.imgBill[13], x + 3 + 2 + 2 + (cx + 5) * (i1 % 2),
						                     y + 22 + 3 + (cy + 4) * (i1 / 2) + 48 - 2 - GameForm.KentikuHY[GameForm.List[GameForm.FormPageNow * 2 + i1]], 
						                     (int)GameForm.KentikuShort[GameForm.List[GameForm.FormPageNow * 2 + i1]][0],
						                     (int)GameForm.KentikuShort[GameForm.List[GameForm.FormPageNow * 2 + i1]][1],
						                     GameForm.KentikuHX[GameForm.List[GameForm.FormPageNow * 2 + i1]],
						                     GameForm.KentikuHY[GameForm.List[GameForm.FormPageNow * 2 + i1]]);
				                }
                                else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i1]] == -14) {
					                g.DrawImage(GameForm.imgSeasonB, x + 3 + 2 + 2 + (cx + 5) * (i1 % 2),
						                     y + 22 + 3 + (cy + 4) * (i1 / 2) + 48 - 2 - GameForm.KentikuHY[GameForm.List[GameForm.FormPageNow * 2 + i1]], 
						                     (int)GameForm.KentikuShort[GameForm.List[GameForm.FormPageNow * 2 + i1]][0],
						                     (int)GameForm.KentikuShort[GameForm.List[GameForm.FormPageNow * 2 + i1]][1],
						                     GameForm.KentikuHX[GameForm.List[GameForm.FormPageNow * 2 + i1]],
						                     GameForm.KentikuHY[GameForm.List[GameForm.FormPageNow * 2 + i1]]);
				                }
                                else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i1]] == -15) {
                                   	g.DrawImage(GameForm.imgRoad[0], x + 3 + 2 + 2 + (cx + 5) * (i1 % 2),
						                     y + 22 + 3 + (cy + 4) * (i1 / 2) + 48 - 2 - 30, 
						                             60, 29, 60, 29);
				                }
                                else if (GameForm.KentikuGraph[GameForm.List[GameForm.FormPageNow * 2 + i1]] == -17) {
                                	g.DrawImage(GameForm.imgRoad[0], x + 3 + 2 + 2 + (cx + 5) * (i1 % 2),
						                     y + 22 + 3 + (cy + 4) * (i1 / 2) + 48 - 2 - 30, 
						                             60, 116, 60, 29);
				                }
                                else {
                                    g.SetColor(21, 26, 59);
                                    g.DrawString(GameForm.KentikuName[GameForm.List[GameForm.FormPageNow * 2 + i1]], x + 6 + (cx + 5) * (i1 % 2) + 6, 
                                        y + 22 + 2 + (cy + 4) * (i1 / 2) + 30 - 12);
                               }
                               // Entries at points 70, 71 and 72 get a badge, each taken from a
                               // consecutive 11 px row of the main sheet.
                               if (GameForm.KentikuPoint[GameForm.List[GameForm.FormPageNow * 2 + i1]] == 70) {
                                    g.DrawImage(GameForm.imgMain, x + 3 + 2 + 2 + (cx + 5) * (i1 % 2),
                                            y + 22 + 3 + (cy + 4) * (i1 / 2) + 38 - 2, 43, 157, 29, 11);
                               }
                               if (GameForm.KentikuPoint[GameForm.List[GameForm.FormPageNow * 2 + i1]] == 71) {
                                    g.DrawImage(GameForm.imgMain, x + 3 + 2 + 2 + (cx + 5) * (i1 % 2),
                                            y + 22 + 3 + (cy + 4) * (i1 / 2) + 38 - 2, 43, 168, 29, 11);
                               }
                               if (GameForm.KentikuPoint[GameForm.List[GameForm.FormPageNow * 2 + i1]] == 72) {
                                    g.DrawImage(GameForm.imgMain, x + 3 + 2 + 2 + (cx + 5) * (i1 % 2),
                                            y + 22 + 3 + (cy + 4) * (i1 / 2) + 38 - 2, 43, 179, 29, 11);
                               }
                                // Shows how many more of the entry can still be placed:
                                // KentikuBillMax minus the placed count, so 3 - 1 = 2. Entries
                                // whose limit is negative show no number.
                                if (GameForm.KentikuBillMax[GameForm.List[GameForm.FormPageNow * 2 + i1]] >= 0) {
                                    int n0 = GameForm.KentikuBillMax[GameForm.List[GameForm.FormPageNow * 2 + i1]] - 
                                                    GameForm.KaishaPListMax[GameForm.KentikuPoint[GameForm.List[GameForm.FormPageNow * 2 + i1]]];
                                    GameForm.DrawYen(g, x + 3 + 2 + 2 + (cx + 5) * (i1 % 2) + 59, 
                                            y + 22 + 3 + (cy + 4) * (i1 / 2) + 5 - 2, n0, 0, 
                                            1, 1);
                                }
                                // On tabs 1 and 2, an entry with none placed yet gets the same
                                // marker sprite used for flagged side menu entries.
                                if (GameForm.FormX >= 1 && GameForm.KaishaPListMax[GameForm.KentikuPoint[GameForm.List[GameForm.FormPageNow * 2 + i1]]] == 0) {
                                    g.DrawImage(GameForm.imgMain, x + 2 + 2 + 2 + (cx + 5) * (i1 % 2),
                                            y + (cy + 4) * (i1 / 2) + 20 + 6, 73, 157, 19, 10);
                                }
                                g.ClearClip();
                            } else {
				                GameView.AddTouch(g, 11, x + 3 + (cx + 5) * (i1 % 2),
						                     y + 22 + 1 + (cy + 4) * (i1 / 2),
                                                cx + 4, cy + 3,
								                        131072 | scrollValue_ * 2 + i1,
						                    TouchOption.Create().Margin(0,0,0,0));
                            }
                      }
                    // The palette frame is sized by MenuTime[0], and the tabs and bottom bar by
                    // MenuTime[1].
                    g.SetColor(58, 37, 6);
                    g.DrawRect(x - 0 - 1, y - 0, 
                            (cx * 2 + 19 + 1) * GameForm.MenuTime[0] / 3,
                            ((cy + 4) * 3 + 24 + 1) * GameForm.MenuTime[0] / 3 );
                    g.SetColor(157, 101, 24);
                    g.DrawRect(x - 0, y - 0 + 1, 
                            (cx * 2 + 18) * GameForm.MenuTime[0] / 3,
                            ((cy + 4) * 3 + 24) * GameForm.MenuTime[0] / 3 - 1);
                    g.SetColor(219, 148, 49);
                    g.FillRect(x - 0, y - 0 + 1,
                            1,
                            ((cy + 4) * 3 + 24 + 1 - 2) * GameForm.MenuTime[0] / 3 );
                    g.SetColor(185, 119, 28);
                    g.FillRect(x - 0 + 1, y - 0 + 1,
                            1,
                            ((cy + 4) * 3 + 24 + 1 - 2) * GameForm.MenuTime[0] / 3 );
                    // Three tabs are drawn 48 px apart, each reporting 5 * 65536 plus its index.
                    // The selected tab FormX is then drawn again on top in the highlighted style.
                    for (int i1 = 0 ; i1 < 3 ; i1++) {
                        g.DrawImage(GameForm.imgMain, x + 2 + 48 * i1, y + 1, 0, 10, 41 * GameForm.MenuTime[1] / 3, 20 * GameForm.MenuTime[1] / 3);
                        g.DrawImage(GameForm.imgMain, x + 2 + 41 + 48 * i1, y + 1, 68, 10, 5 * GameForm.MenuTime[1] / 3, 20 * GameForm.MenuTime[1] / 3);

                        GameView.AddTouch(g, 3, x + 2 + 48 * i1, y + 1, 45, 20, 5 * 65536 + i1, TouchOption.Create().Margin(2, 2, 30, 0));
                        g.SetColor(157, 101, 24);
                        g.FillRect(x + 2 + 48 * i1 + 46, y + 1, 1, 20);
                        g.SetColor(219, 148, 49);
                        g.FillRect(x + 3 + 48 * i1 + 46, y + 1, 1, 20);
                    }
                    g.DrawImage(GameForm.imgMain, x + 2 + 48 * GameForm.FormX, y + 1, 0, 30, 41, 20);
                    g.DrawImage(GameForm.imgMain, x + 2 + 41 + 48 * GameForm.FormX, y + 1, 68, 30, 5, 20);

                    g.SetColor(58, 37, 6);
                    g.FillRect(x - 0 - 1, y - 0 + 21, (cx * 2 + 19 + 2) * GameForm.MenuTime[0] / 3,  2);
                    g.SetColor(61, 40, 10);
                    // Each tab label is drawn light when its tab is selected, and dark otherwise.
                    if (GameForm.FormX == 0) {
                        g.SetColor(242, 241, 239);
                    }
                    g.DrawString("環境", x + 4 + 9 + 11, y + 17 - 12, 2);
                    g.SetColor(61, 40, 10);
                    if (GameForm.FormX == 1) {
                        g.SetColor(242, 241, 239);
                    }
                    g.DrawString("施設", x + 4 + 9 + 48 + 11, y + 17 - 12, 2);
                    g.SetColor(61, 40, 10);
                    if (GameForm.FormX == 2) {
                        g.SetColor(242, 241, 239);
                    }
                    g.DrawString("特殊", x + 4 + 9 + 96 + 11, y + 17 - 12, 2);
                    // The left and right arrows sway by loopCounter_ % 20 / 5, which is 0 to 3 px,
                    // and their touches get extra margins beyond the drawn sprite.
                    GameView.AddTouch(g, 18, x - loopCounter_ % 20 / 5, y + 10, apdat_.resCom_.seb[0], 3, 16, TouchOption.Create().Margin(20,  5, 20, 5));
                    GameView.AddTouch(g, 18, x + 136 + 8 + loopCounter_ % 20 / 5, y + 10, apdat_.resCom_.seb[0], 1, 18, TouchOption.Create().Margin(5, 20, 20, 5));

				    // The info bar is drawn in screen coordinates, from the side soft-key width to
				    // the width returned by ClampMin minus both side widths. Its height grows with
				    // MenuTime[1].
				    x0 = g.GetOriginX();
				    y0 = g.GetOriginY();
                    g.SetOrigin(0, 0);
                    g.DrawScaledImage(GameForm.imgInterface, view_.GetSideSoftWidth(), view_.GetGameHeight() - 22 + 1, 
                            main.AppData.ClampMin(view_.GetGameWidth(), 240 + view_.GetSideSoftWidth() * 2) - view_.GetSideSoftWidth() * 2, 21 * GameForm.MenuTime[1] / 3, 0, 23, 240, 21 * GameForm.MenuTime[1] / 3);
                    g.SetColor(51, 26, 89);
                    // Shows the name and cost of the highlighted entry, at List index FormPageNow
                    // * 2 + StatusY * 2 + StatusX, only when that index is within ListMax.
                    if (GameForm.ListMax > GameForm.FormPageNow * 2 + GameForm.StatusY * 2 + GameForm.StatusX) {
                        g.DrawString(GameForm.KentikuName[GameForm.List[GameForm.FormPageNow * 2 + GameForm.StatusY * 2 + GameForm.StatusX]],
                                        view_.GetSideSoftWidth() + 8, view_.GetGameHeight() - 17 + 13 - 12);
                        g.DrawString(YEN(GameForm.KentikuHiyou[GameForm.List[GameForm.FormPageNow * 2 + GameForm.StatusY * 2 + GameForm.StatusX]]),
                                    view_.GetGameWidth() - view_.GetSideSoftWidth() - 8, view_.GetGameHeight() - 17 + 13 - 12, 4);
                    }
                    g.SetOrigin(x0, y0);
                    
                    // The scrollbar track is 155 px tall (48 * 3 + 11), and the thumb is 155 /
                    // (FormPageMax + 1) tall. With FormPageMax 2 the thumb is 51 px, and on page 1
                    // it starts 51 px down.
                    g.SetColor(185, 119, 28);
                    g.FillRect(x + (cx * 2 + 13) , y + 22 + 1 , 5 , 48 * 3 + 13);
                    g.SetColor(213, 162, 98);
                    g.FillRect(x + (cx * 2 + 13) , y + 22 + 1 , 4 , 48 * 3 + 13);
                    g.SetColor(117, 53, 28);
                    g.FillRect(x + (cx * 2 + 13) , y + 22 + 2 , 3, 1);
                    g.FillRect(x + (cx * 2 + 13) + 1, y + 22 + 2, 1, 48 * 3 + 11);
					g.FillRect(x + (cx * 2 + 13), y + 22 + 1 + (48 * 3 + 11), 3, 1);
                    g.SetColor(47, 35, 7);
					g.FillRect(x + (cx * 2 + 13) , y + 22 + 2 + GameForm.FormPageNow * (48 * 3 + 11) / (GameForm.FormPageMax + 1) , 3 , (48 * 3 + 11) / (GameForm.FormPageMax + 1));
                    g.SetColor(255, 227, 165);
					g.FillRect(x + (cx * 2 + 13) + 1, y + 22 + 2 + GameForm.FormPageNow * (48 * 3 + 11) / (GameForm.FormPageMax + 1) + 1, 1, (48 * 3 + 11) / (GameForm.FormPageMax + 1) - 2);

                    // Uses the same sync as the dialogs, but counted in rows of two: select_ =
                    // StatusY * 2 + FormPageNow * 2 + StatusX. For example, page 1, row 2, column
                    // 1 gives 4 + 2 + 1 = 7.
                    if ( GameForm.StatusY * 2 + GameForm.StatusX != select_ - scrollValue_ * 2 || GameForm.FormPageNow != scrollValue_) {
                        scrollValue_ = GameForm.FormPageNow;
                        select_ = GameForm.StatusY * 2 + scrollValue_ * 2 + GameForm.StatusX;
                    }
                    // The scroll touch covers the track and is given FormPageMax + 3 together with
                    // 3, so dragging it moves between pages.
                    GameView.AddTouch(g, 14, x + (cx * 2 + 13) , y + 22 + 1, 
                            3 , 48 * 3 + 13, 262144 , TouchOption.Create(GameForm.FormPageMax + 3, 3, 131072).Flag(2));

                    // When FormY is 0 the cursor sits on the tab row above tab FormX. Otherwise it
                    // points at the cell given by StatusX and StatusY.
                    if (GameForm.FormY == 0) {
					    g.DrawImage(GameForm.imgMain, x + 2 + 40 + 45 * GameForm.FormX + GameForm.KeyAnimeT / 4 % 3 , y - 4 + 12, 66, 0, 16, 10);
                    } else {
					    g.DrawImage(GameForm.imgMain, x - 64 + 122 + 65 * GameForm.StatusX + GameForm.KeyAnimeT / 4 % 3 , y + 56 + (cy + 4) * GameForm.StatusY, 66, 0, 16, 10);
                    }
				}
                // ModeForm 6 draws the five-entry system menu at the side menu anchor. Each row is
                // 26 px, so the list needs 3 + 130 = 133 px, and it is moved up if it would pass
                // the bottom. With height 240 and TSubMenuY 157, 290 exceeds 240, so y becomes 240
                // - 133 + 1 = 108.
                if (GameForm.ModeForm == 6) {
                    string[] ss = { 
                    "セーブ", "設定変更", "遊び方", "ﾊｲｽｺｱ", "ｹﾞｰﾑ終了"};
                    int cy = 130;
                    if (TSubMenuY + (3 + ss.Length * 20 * cy / 100) > view_.GetGameHeight()) {
                        TSubMenuY = view_.GetGameHeight() - (3 + ss.Length * 20 * cy / 100) + 1;
                    }
                    DrawMenu(g, ss, TSubMenuX, TSubMenuY, GameForm.StatusY);
                }
                // ModeForm 7 draws the help pages, 32 of them with HelpX from 0 to 31. Page 31 is
                // an about screen, and every other page reads seven lines from lines.
                if (GameForm.ModeForm == 7) {
                    GameForm.DrawWindow(g, 180, 180, 0, LT("遊び方") + " " + (GameForm.HelpX + 1) + "/" + 32);

                    GameForm.DrawBox(g, 37, 55, 203, 202);
                    g.DrawImage(GameForm.imgMain, 40 - GameForm.KeyAnimeT / 4 % 3, 35, 20, 0, 4, 8);
                    g.DrawImage(GameForm.imgMain, 196 + GameForm.KeyAnimeT / 4 % 3, 35, 16, 0, 4, 8);
                    GameView.AddTouch(g, 1, 40 - GameForm.KeyAnimeT / 4 % 3, 35 + 3, apdat_.resCom_.seb[0], 3, 16);
                    GameView.AddTouch(g, 1, 196 + GameForm.KeyAnimeT / 4 % 3, 35 + 3, apdat_.resCom_.seb[0], 1, 18);
                    // Registers a touch with no area and value 2, alongside the two arrow touches.
                    GameView.AddTouch(2, TouchOption.Create(2));
                  	g.SetColor(0, 0, 60);
                    int sz = 0;
                    if (GameForm.HelpX == 31) {
		                g.DrawString("このゲームについて", 120, 40 + 27, 2);
                        // tenaga holds 37 animation frames. KeyAnimeT / 2 % 46 runs from 0 to 45,
                        // and steps 36 to 45 all clamp to the last frame, which is 0. The two
                        // figures therefore stand still for ten steps before the cycle starts
                        // again.
                        int[] tenaga = new int[] { 
                                0, 0, 3, 3, 4, 4, 4, 3, 3, 
                                0, 0, 0, 3, 3, 4, 4, 4, 3, 3, 
                                0, 0, 0, 
                                2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 
                                0 };
                        sz = GameForm.KeyAnimeT / 2 % 46;
                        if (sz >= tenaga.Length - 1) {
                            sz = tenaga.Length - 1;
                        }
                        int ch = tenaga[sz];
                        int x = 45, y = 115 - 0;
                        // Frame value 0 draws the normal figure. Other values pick 19 by 30 cells
                        // from imgYorokobi, and the right figure uses the cell four positions
                        // further along in the second row.
                        if (ch == 0) {
                            GameForm.DrawHuman(g, x, y, 0, 0, 3);
                        } else {
                            g.DrawImage(GameForm.imgYorokobi, x - 2, y - 1, 19 * (ch - 1), 0, 19, 30);
                        }
                       

                        x = 120 + 44 + 15;
                        y = 115;
                        if (ch == 0) {
                            GameForm.DrawHuman(g, x, y, 35, 1, 6);
                        } else {
                            g.DrawImage(GameForm.imgYorokobi, x - 1, y - 1, 19 * (ch + 3), 30, 19, 30);
                        }
                        g.DrawImage(GameForm.imgEvent[0],
                                66, 24 + 75,
                                108, 45, 108, 45);
                        GameForm.DrawHuman(g, 70, 115, 64, 43, 14);

                        GameForm.DrawHuman(g, 140, 115, 65, 47, 6);

                      
		                // The title gets a " Lite" suffix when Config.TRIAL_VERSION is set.
		                g.DrawString(LT("名門ポケット学院2") + (bririlin.common.cfg.Config.TRIAL_VERSION ? " Lite" : string.Empty), 120, 164 - 7, 2);
		                g.DrawString("(C)ミナトゲームス", 120, 190 - 15, 2);

                    } else {
                        string[] lines = { 
                        "\u3000このゲームは学校経営の",
                        "シミュレーションゲームで",
                        "す。 ", 
                        "\u3000教室を配置して生徒を成",
                        "長させて、部活や恋愛で校",
                        "内を盛上げ、名門校に育て",
                        "あげましょう。", 
                        "▼ゲームの流れ",
                        "\u3000教室や施設を配置して生",
                        "徒を増やしていきます。", 
                        "\u3000生徒は成長して学力や能",
                        "力を高めて、課題や就職に",
                        "挑戦します。人気学校にな",
                        "ると多くの生徒が来ます。", 
                        "▼生徒のパラメータ 1",
                        "■頭脳",
                        "\u3000学習能力が高く新しい",
                        "施設も発見しやすい。",
                        "■運動",
                        "\u3000高いほど遠くの施設まで",
                        "行くようになります。",
                        "▼生徒のパラメータ 2",
                        "■人気",
                        "\u3000人とよく集まり恋愛関係",
                        "に発展しやすいかも…",
                        "■態度",
                        "\u3000特別授業で学力が伸びや",
                        "すい傾向があります。",
                        "▼人の動き",
                        "\u3000廊下や通路でつながった",
                        "施設に歩いて行きます。",
                        "\u3000生徒は運動能力によって",
                        "行ける距離が決まってます",
                        "が、先生はどこまでも歩い",
                        "ていきます。  ",
                        "▼校門の位置",
                        "\u3000生徒や先生が登下校に使",
                        "います。ゲームが進行する",
                        "と校門を増設できます。",
                        "\u3000人の移動ルートをよく観",
                        "察して設置すると成長にも",
                        "効果的です。",
                        "▼試験について",
                        "\u3000毎学期ごとに試験があり",
                        "ます。試験は全学年共通で",
                        "日ごろの勉強の成果が点数",
                        "にまとめられます。",
                        "\u3000学校の平均点は全国での",
                        "順位として発表されます。",
                        "▼施設のパラメータ",
                        "\u3000生徒が施設に入ると能力",
                        "が成長し、教員が入ると研",
                        "究ﾎﾟｲﾝﾄ を手に入れること",
                        "があります。   ",
                        "\u3000相性の良い施設が近くに",
                        "あると効果も倍増します。",
                        "▼青春ポイント",
                        "\u3000まわりの施設によって高",
                        "くなり、オーラ発生や飼育",
                        "が成功しやすくなります。",
                        "\u3000相性の良い施設を建てた",
                        "り森林や花壇があると手軽",
                        "にアップします。",
                        "▼部活動",
                        "\u3000学校の施設によって数が",
                        "増える場合があります。",
                        "\u3000部室のまわりの施設や青",
                        "春ﾎﾟｲﾝﾄが高いと 大会で上",
                        "位に食い込み、アイテムを",
                        "もらえることも。    ",
                        "▼恋愛",
                        "\u3000友達と親しいほど告白の",
                        "可能性が高くなり、人気が",
                        "高いほど成功率がアップ。",
                        "\u3000恋人がいれば普段の研究",
                        "ﾎﾟｲﾝﾄ発見や 部活動もうま",
                        "くいきます。     ",
                        "▼アイテム",
                        "\u3000研究データを消費してア",
                        "イテムを制作できます。",
                        "\u3000直接進路指導したり、入",
                        "部を勧められます。能力が",
                        "上がった場合はじょじょに",
                        "効果が薄れていきます。",
                        "▼教材セット",
                        "\u3000行事を無事に終えると釣",
                        "りや写生の教材を手に入れ",
                        "る場合があります。",
                        "\u3000教材は更衣室で着替えた",
                        "学生が利用します。",
                        String.Empty,
                        "▼オーラについて",
                        "\u3000オーラが発生している間",
                        "は普段より能力が発揮され",
                        "ます。      ",
                        "\u3000異性と話していると興奮",
                        "して、うっかりオーラが出",
                        "てしまうこともあります。",
                        "▼生徒の動き",
                        "\u3000授業を受けたあとは興味",
                        "のある施設に移動して学び",
                        "そして成長します。",
                        "\u3000教室の近くにある施設を",
                        "選びやすい傾向があるよう",
                        "です。       ",
                        "▼教員の役割",
                        "\u3000先生は学期の頭に授業を",
                        "行い、その後施設に入り研",
                        "究ポイントを見つけます。",
                        "\u3000職員室を開くと先生を変",
                        "更でき、ﾚﾍﾞﾙｱｯﾌﾟをするこ",
                        "とも出来ます。",
                        "▼学科の課題とは",
                        "\u3000学校に用意された学科の",
                        "課題をクリアしていくと授",
                        "業料がアップします。",
                        "\u3000成功率は生徒の能力や学",
                        "力によって変化していきま",
                        "す。   ",
                        "▼特別授業",
                        "\u3000教室を選ぶと生徒に実行",
                        "できます。",
                        "\u3000研究ポイントを消費して",
                        "特定の科目を高める効果が",
                        "あります。オーラが発生し",
                        "ていると効果も倍増です。",
                        "▼研究ポイントとは",
                        "\u3000教員が施設に入ったり生",
                        "徒が集合すると文系､理系､",
                        "体育のポイントが手に入る",
                        "場合があります。  ",
                        "\u3000新しい施設の研究や特別",
                        "授業に利用できます。",
                        "▼入学希望者",
                        "\u3000ニュースの記事に載ると",
                        "魅力的な学校として入学希",
                        "望者が増えます。",
                        "\u3000行事によって希望者の層",
                        "が変化していくこともあり",
                        "ます。   ",
                        "▼生徒の増え方",
                        "\u3000各学年は最大 3クラスま",
                        "で増える場合があります。",
                        "\u3000平均学力や就職進学率が",
                        "高いことも大切です。転校",
                        "生からは特別に多くの入学",
                        "金を受け取れます。",
                        "▼学校の規模",
                        "\u3000生徒数が増えたり人気ス",
                        "ポットが多くあると学校の",
                        "規模が拡大します。",
                        "\u3000特別授業や施設が増えた",
                        "り新しい進路が見つかりや",
                        "すくなります。",
                        "▼進路の発見",
                        "\u3000生徒が施設に入ったり課",
                        "題に合格すると新しい進路",
                        "が発見されます。",
                        "\u3000合格率は能力によって変",
                        "化し年収が高い進路は難易",
                        "度も高い傾向があります。",
                        "▼大切な『掲示板』",
                        "\u3000生徒会には掲示板を経由",
                        "して声が届きます。",
                        "\u3000掲示板のまわりの施設に",
                        "よって届く声が変わるため",
                        "できれば複数建てておくと",
                        "良いかもしれません。",
                        "▼就職進学試験",
                        "\u3000 3年生だけが卒業前に挑",
                        "戦し卒業後の進路が確定し",
                        "ます。          ",
                        "\u3000予想合格率が低い場合は",
                        "あらかじめ進路指導をして",
                        "おくと良いでしょう。",
                        "▼施設の配置について",
                        "\u3000何の施設をどこに配置す",
                        "るかは重要です。",
                        "\u3000配置する場所によって生",
                        "徒への影響が変わったり、",
                        "周りへ与える影響も変化し",
                        "ていきます。 ",
                        "▼人気スポットとは",
                        "\u3000相性の良い施設を近くに",
                        "建てると発生します。",
                        "\u3000周囲にある施設を巻き込",
                        "み施設の効果が大幅にパワ",
                        "ーアップして生徒が成長し",
                        "やすくなります。",
                        "▼招待状について",
                        "\u3000ゲームを進めていると生",
                        "徒の能力によってさまざま",
                        "なイベントからの招待状が",
                        "届くことがあります。",
                        "\u3000一定期間登校できません",
                        "が報酬が手に入ります。",
                        "▼ゲームのコツ",
                        "\u3000最初は無理をせずに資金",
                        "や研究ポイントの使い道に",
                        "注意をしましょう。",
                        "\u3000生徒が増えてきたら施設",
                        "や教員を増やして特別授業",
                        "を行いましょう。",
                        "▼エンディング",
                        "\u3000ゲームが 11年4月目にな",
                        "ると迎えます。ここまでの",
                        "最高資金とｸﾘｱﾎﾟｲﾝﾄはハイ",
                        "スコアに登録できます。",
                        "\u3000その後もずっとゲームは",
                        "続けることができます。",
                        "▼その他",
                        "\u3000エンディング時のパラメ",
                        "ータの一部は次回プレイに",
                        "も引き継がれます。",
                        "\u3000ゲームを進めると秘密の",
                        "特別キャラが教員として登",
                        "場するかもしれません。"
                        };
                        for (int i12 = 0 ; i12 < 7 ; i12++) {
                            if (lines.Length > GameForm.HelpX * 7 + i12) {
	                            g.DrawString(lines[GameForm.HelpX * 7 + i12], 
                                        48, 67 + 12 + 18 * i12 - 12);
                            } else {
                                if (i12 == 0) {
		                            g.DrawString("遊び方空欄", 48, 67 + 12 + 18 * i12 - 12);
                                }
                            }
                        }
                    }
                }
                // The remaining draw steps run only for type 9, after everything above and in this
                // order, so each later step paints on top of the earlier ones.
                _draw1_1(g);
                         
                _draw1_2(g);

                _draw1_3(g);

                _draw2(g);
                
		        _draw2_1(g);
                
		        _draw2_2(g);
		       
                _draw2_3(g);

				_draw3(g);
			} 
        }
    }
}
