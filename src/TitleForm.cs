/*
 * Runs the title screen: it loads the title art, animates a looping scene, and takes the player
 * from a two-item menu to a save-slot chooser that either resumes a stored game or starts a new
 * one. Init prepares resources, sound and state. After that the form manager calls Update to read
 * input and advance animation, and Draw to render the scene. Most animation state lives in static
 * GameForm fields. Update moves the title text, the petals and the walkers, while Draw spawns
 * walkers, advances the animal and the petals as it paints, so both halves must run every frame.
 * Touch areas registered in Draw feed back through GetTouchValue and SetTouchValue.
 */
using System;
using java.lang;
using bririlin.unity;
using bririlin.unity.form;
using bririlin.unity.io;
using bririlin.unity.surface;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;
using surface;
using cfg;
using bririlin.common.cfg;

namespace form
{
	public class TitleForm : MyFormBase
	{
		/// <summary>
		/// Sprite-bank indices for the title resource set.
		/// </summary>
		private const int RESTITLE_SEB_BG = 0;

		private const int RESTITLE_SEB_TITLE = 1;

		private const int RESTITLE_SEB_CURSOR = 2;

		private const int RESTITLE_SEB_MENU = 3;

		/// <summary>
		/// Form states. Only STATE_MENU and STATE_SAVESLOT have input and drawing branches;
		/// ChangeState indexes softLabels_ with the state value.
		/// </summary>
		private const int STATE_MENU = 0;

		private const int STATE_NEWGAME = 1;

		private const int STATE_SAVESLOT = 2;

		private const int STATE_CHARA = 3;

		private const int MENU_START = 0;

		private const int MENU_CONTINUE = 1;

		private const int MENU_RANKING = 2;

		private const int MENU_END = 3;

		/// <summary>
		/// Tag set on the quit-confirmation dialog so that Update can tell its result apart from
		/// the save-slot dialog.
		/// </summary>
		private const int GAMEEND_DIALOG_ID = 100;

		/// <summary>
		/// Public static checkpoint: each phase writes a code here (1000s in Init, 3000s in Draw,
		/// 4000s in Update), so the last value reached stays visible after a failure.
		/// </summary>
		public static int errorFunc_ = 0;

		private AppData apdat_;

		private Canvas canvas_;

		private FormManager formMan_;

		private ResourceManager resTitle_;

		private int state_;

		/// <summary>
		/// Free-running counter kept in 0..999, used for the wobble of the menu cursor.
		/// </summary>
		private int focusAnime;

		private int selMenu_;

		private int POUND_PRESS_CNT;

		private bool STAR;

		/// <summary>
		/// Row picked on the save-slot screen: 0 is the suspend-data row, 1 is the regular save
		/// row.
		/// </summary>
		private int selectSaveType_;

		/// <summary>
		/// Sound index passed to PlaySe in Init and polled in Update.
		/// </summary>
		internal int TBGM = 1;

		internal int frame_;

		private int loopCounter_;

		private SubForm dialog_;

		private TextLayout textLay_;

		private int titleY_;

		private int titleFrame_;

		private int sunY_;

		/// <summary>
		/// Soft-key label pairs indexed by form state; each entry holds two indices into
		/// AppData.softLabels_, used by ChangeState.
		/// </summary>
		private static readonly int[][] softLabels_ = new int[][]
		{
			new int[]
			{
				11,
				0
			},
			new int[]
			{
				0,
				3
			},
			new int[]
			{
				0,
				3
			}
		};

		/// <summary>
		/// Static, so the chosen slot outlives the form instance; Init reloads it from system save
		/// ints[10].
		/// </summary>
		public static int selectSave_;

		public string newGameName_;

		public int newGameSelect_;

		public int newGameFrame1_;

		public int newGameFrame2_;

		/// <summary>
		/// Passes 1 to the MyFormBase constructor; all real setup happens in Init.
		/// </summary>
		public TitleForm() : base(1)
		{
		}

		public override System.String ToString()
		{
			return "TitleForm:" + state_;
		}

		/// <summary>
		/// Runs in order: shared singletons, title images, menu state, sound levels from the system
		/// save, then platform-specific adjustments. Returns true once every step has run.
		/// </summary>
		public override bool Init()
		{
			errorFunc_ = 1000;
			base.Init();
			apdat_ = AppData.GetInstance();
			canvas_ = Canvas.GetInstance();
			formMan_ = FormManager.GetInstance();
			canvas_.SetBackground(Graphics.GetColorOfRGB(255, 255, 255));
			canvas_.DecideKeyState();
			errorFunc_ = 1100;
			// Loads title.dat into a private resource set. Its images 0, 1 and 2 go into
			// GameForm.imgEvent slots 0, 1 and 3, which Draw reads. Slot 2 is filled later from
			// the event resources.
			resTitle_ = new ResourceManager(null, null, null, null, null, null, null);
			resTitle_.Load(Storage.Read(3, false, "title.dat"), 3);
			GameForm.imgEvent[0] = resTitle_.img[0];
			GameForm.imgEvent[1] = resTitle_.img[1];
			GameForm.imgEvent[3] = resTitle_.img[2];
			errorFunc_ = 1200;
			newGameName_ = "テスト";
			errorFunc_ = 1210;
			// ChangeState also installs the menu soft labels, so it runs before selMenu_ and the
			// save fields are set.
			ChangeState(STATE_MENU);
			errorFunc_ = 1220;
			GameForm.MainMode = 5;
			titleY_ = -120;
			sunY_ = 220;
			errorFunc_ = 1230;
			selMenu_ = 0;
			selectSave_ = 0;
			errorFunc_ = 1240;
			selectSave_ = apdat_.sysSave_.ints[10];
			selectSaveType_ = 1;
			errorFunc_ = 1300;
			SoundPlayer soundPlayer = SoundPlayer.GetInstance();
			// Stored volume levels are scaled by 51, so level 5 gives 255 and level 0 also mutes
			// the channel. Channel 0 uses ints[2] and channel 1 uses ints[3].
			soundPlayer.SetVolume(0, apdat_.sysSave_.ints[2] * 51);
			soundPlayer.SetMute(0, apdat_.sysSave_.ints[2] == 0);
			soundPlayer.SetVolume(1, apdat_.sysSave_.ints[3] * 51);
			soundPlayer.SetMute(1, apdat_.sysSave_.ints[3] == 0);
			apdat_.PlaySe(TBGM);
			POUND_PRESS_CNT = 0;
			STAR = false;
			titleFrame_ = 0;
			errorFunc_ = 1400;
			Log.Info("TitleForm_init()完了", null);
			// Linear filtering is switched on only when the screen's pixel count is at most
			// 409920.
			canvas_.SetLinearFilterEnable(app_.GetWidth() * app_.GetHeight() <= 409920);
			if (MyConfig.TRIAL_VERSION && MyConfig.ADMOB_ENABLE)
			{
				int orientation = app_.GetOrientation();
				// A width greater than the height bumps the reported orientation by one step,
				// modulo 4 (3 becomes 0), before it is stored in ints[12].
				if (app_.GetWidth() > app_.GetHeight())
				{
					orientation = (orientation + 1) % 4;
				}
				apdat_.sysSave_.ints[12] = orientation;
			}
			GameForm.SchoolName = LT(GameForm.SchoolName) + "\b";
			GameForm.ZyuminNewName[0] = LT(GameForm.ZyuminNewName[0]) + "\b";
			GameForm.ZyuminNewName[1] = LT(GameForm.ZyuminNewName[1]) + "\b";
			errorFunc_ = 1500;
			return true;
		}

		/// <summary>
		/// Each frame it handles a pending quit dialog, advances the shared title timers and
		/// animations, and then runs the input branch for the current state. Returns the result of
		/// any form push or removal; otherwise true.
		/// </summary>
		public override bool Update()
		{
			errorFunc_ = 4000;
			base.Update();
			// Wraps at 1000, so the counter never overflows.
			focusAnime = (focusAnime + 1) % 1000;
			if (apdat_.resSound_.sound[TBGM].GetState() != 2)
			{
				apdat_.PlayBgm(9);
			}
			// A finished quit dialog reporting value1_ 0 and result_ 0 tears down every form. Any
			// other answer just drops the dialog and the frame carries on.
			if (dialog_ != null && dialog_.dialogId_ == GAMEEND_DIALOG_ID)
			{
				if (dialog_.value1_ == 0 && dialog_.result_ == 0)
				{
					dialog_ = null;
					return formMan_.RemoveAllForms();
				}
				dialog_ = null;
			}
			// The timers and the petal spawner run only while GameForm.ModeForm is 0; a sub-mode
			// freezes the scene.
			if (GameForm.ModeForm == 0)
			{
				GameForm.TitleMenuTime++;
				GameForm.TitleTime++;
				if (GameForm.TitleTime >= 125)
				{
					// From TitleTime 125 on, each free petal slot (time 0) has a 1-in-45 chance
					// per frame to spawn. Positions are kept at ten times pixel scale: X =
					// Rndm(240)*10 gives 0..2390, that is 0..239 px, and Y -400 starts 40 px above
					// the top.
					int petal = 0;
					while (petal < GameForm.TitleSakuraTime.Length)
					{
						if (GameForm.TitleSakuraTime[petal] == 0 && ((GameForm.TitleTime == 65 && GameForm.Rndm(20) == 0) || (GameForm.TitleTime != 65 && GameForm.Rndm(45) == 0)))
						{
							GameForm.TitleSakuraTime[petal] = 1;
							GameForm.TitleSakuraX[petal] = GameForm.Rndm(240) * 10;
							GameForm.TitleSakuraY[petal] = -400;
							GameForm.TitleSakuraPowerX[petal] = -10 + GameForm.Rndm(20);
							GameForm.TitleSakuraPowerY[petal] = 10 + GameForm.Rndm(10);
							GameForm.TitleSakuraOmote[petal] = GameForm.Rndm(2);
						}
						petal++;
					}
				}
			}
			if (GameForm.ModeForm == 0)
			{
				// Slides the title text offset. As TitleTime runs 1..75 the steps add up to
				// -400-250-25 on the way up and +25+100 on the way back, a net -550, which is -55
				// px after Draw divides by 10.
				if (GameForm.TitleTime <= 20)
				{
					GameForm.TitleStringY -= 20;
				}
				else if (GameForm.TitleTime <= 45)
				{
					GameForm.TitleStringY -= 10;
				}
				else if (GameForm.TitleTime <= 50)
				{
					GameForm.TitleStringY -= 5;
				}
				else if (GameForm.TitleTime > 60)
				{
					if (GameForm.TitleTime <= 65)
					{
						GameForm.TitleStringY += 5;
					}
					else if (GameForm.TitleTime <= 75)
					{
						GameForm.TitleStringY += 10;
					}
				}
			}
			// The animal appears only after TitleTime 200, only while it is not already active,
			// and then with a 1-in-200 chance per frame. Draw advances its timer and clears it.
			if (GameForm.TitleTime >= 200 && GameForm.TitleAnimalTime[0] == 0 && GameForm.Rndm(200) == 0)
			{
				GameForm.TitleAnimalX[0] = 20 + GameForm.Rndm(200);
				GameForm.TitleAnimalTime[0] = 1;
			}
			// Moves each active walker, that is, each slot with a nonzero time. Draw spawns them
			// at fixed points of a 300-tick cycle; a walker is freed by setting its time back to 0
			// once it leaves the screen.
			for (int i = 0; i < GameForm.TitleHumanTime.Length; i++)
			{
				if (GameForm.TitleHumanTime[i] > 0 && GameForm.ModeForm == 0)
				{
					GameForm.TitleHumanTime[i]++;
					// Mode 0 enters from the right. Between ticks 30 and 74 it stands still and
					// shows pose 6, then 3, then 6. Outside that window it walks left 2 px per
					// tick with a four-step walk cycle, changing every 4 ticks.
					if (GameForm.TitleHumanMode[i] == 0)
					{
						if (GameForm.TitleHumanTime[i] >= 30 && GameForm.TitleHumanTime[i] < 75)
						{
							if (GameForm.TitleHumanTime[i] < 45)
							{
								GameForm.TitleHumanAnime[i] = 6;
							}
							else if (GameForm.TitleHumanTime[i] < 60)
							{
								GameForm.TitleHumanAnime[i] = 3;
							}
							else
							{
								GameForm.TitleHumanAnime[i] = 6;
							}
						}
						else
						{
							GameForm.TitleHumanX[i] -= 2;
							GameForm.TitleHumanAnime[i] = 6 + GameForm.WalkAnime[GameForm.TitleHumanTime[i] / 4 % 4];
							if (GameForm.TitleHumanX[i] < -20)
							{
								GameForm.TitleHumanTime[i] = 0;
							}
						}
					}
					if (GameForm.TitleHumanMode[i] == 1)
					{
						GameForm.TitleHumanX[i] += 2;
						GameForm.TitleHumanAnime[i] = 3 + GameForm.WalkAnime[GameForm.TitleHumanTime[i] / 4 % 4];
						if (GameForm.TitleHumanX[i] > 240)
						{
							GameForm.TitleHumanTime[i] = 0;
						}
					}
					// Mode 2 moves right and switches between poses 3, 28, 3 and 29 every 5 ticks.
					// It runs on to x 300, so the second walker, which starts 20 px behind, also
					// clears the screen.
					if (GameForm.TitleHumanMode[i] == 2)
					{
						GameForm.TitleHumanX[i] += 2;
						if (GameForm.TitleHumanTime[i] / 5 % 4 == 0)
						{
							GameForm.TitleHumanAnime[i] = 3;
						}
						else if (GameForm.TitleHumanTime[i] / 5 % 4 == 1)
						{
							GameForm.TitleHumanAnime[i] = 28;
						}
						else if (GameForm.TitleHumanTime[i] / 5 % 4 == 2)
						{
							GameForm.TitleHumanAnime[i] = 3;
						}
						else if (GameForm.TitleHumanTime[i] / 5 % 4 == 3)
						{
							GameForm.TitleHumanAnime[i] = 29;
						}
						if (GameForm.TitleHumanX[i] > 300)
						{
							GameForm.TitleHumanTime[i] = 0;
						}
					}
				}
			}
			if (state_ == STATE_MENU)
			{
				errorFunc_ = 4200;
				// Menu input is live only while the menu is shown: fewer than 260 idle ticks and
				// no sub-mode.
				if (GameForm.TitleMenuTime < 260 && GameForm.ModeForm == 0)
				{
					errorFunc_ = 4210;
					if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
					{
						GameForm.StatusY--;
					}
					if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
					{
						GameForm.StatusY++;
					}
					if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
					{
						errorFunc_ = 4230;
						// Row 0 opens the save-slot chooser.
						if (GameForm.StatusY == 0)
						{
							errorFunc_ = 4240;
							ChangeState(STATE_SAVESLOT);
							errorFunc_ = 4260;
						}
						else if (GameForm.StatusY == 2)
						{
							GameForm.DebugDevelop = 0;
							if (GameForm.DebugDevelop == 1)
							{
								apdat_.NewGame(newGameName_);
								GameForm.StartNewSchool();
								formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
							}
							else
							{
								GameForm.StatusY = 0;
								GameForm.TypeIndex = 0;
								GameForm.FormPageNow = 1;
								GameForm.ListMax = 0;
								// Collects the index of every map field whose enabled level is at
								// least 2 into GameForm.List, then hands off to SubForm(9) in mode
								// 33. NewGame repeats the same steps.
								for (int j = 0; j < GameForm.MapFieldMax; j++)
								{
									if (GameForm.MapFieldEnabled[j] >= 2)
									{
										GameForm.List[GameForm.ListMax++] = j;
									}
								}
								GameForm.imgRoad[1] = apdat_.resEvent_.img[18];
								GameForm.ModeForm = 33;
								return Push(new SubForm(9));
							}
						}
						else if (GameForm.StatusY == 3)
						{
							if (apdat_.sysSave_.ints[5] == 0)
							{
								GameForm.ModeFormBack = GameForm.ModeForm;
								GameForm.ModeForm = 15;
								GameForm.ModeCaption = 4;
							}
							else
							{
								if (apdat_.resSound_.sound[1].GetState() == 2)
								{
									apdat_.resSound_.sound[1].Stop();
								}
								apdat_.LoadGame(selectSave_);
								GameForm.SeadonChange();
								GameForm.CheckSchool();
								GameForm.ObjecRefresh = 1;
								GameForm.SoundBGM = GameForm.SoundMainBGM();
								apdat_.PlayBgm(GameForm.SoundBGM);
								GameForm.SerchSenmon2(1);
								GameForm.ModeForm = 0;
								GameForm.MainMode = 0;
								formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
							}
						}
						else if (GameForm.StatusY == 1)
						{
							if (Config.TRIAL_VERSION)
							{
								string text = IApplication.GetCurrentApp().GetPackageName();
								text = StringEx.SubstringJ(text, 0, StringEx.Length(text) - 1);
								Canvas.OpenBrowser("market://details?id=" + text);
							}
							else
							{
								GameForm.imgEvent[2] = apdat_.resEvent_.img[16];
								GameForm.ModeForm = 91;
								GameForm.StatusX = 0;
								GameForm.StatusY = 0;
							}
						}
					}
				}
				if (canvas_.CheckKeyPulse(Canvas.KEY_SOFT1))
				{
					Canvas.OpenBrowser(GameDefines.URL_SITE);
				}
				// Any cursor or fire key resets the idle timer, which brings the menu back after
				// it has hidden.
				if (canvas_.CheckKeyRepeat(Canvas.KEY_UP) || canvas_.CheckKeyRepeat(Canvas.KEY_DOWN) || canvas_.CheckKeyState(Canvas.KEY_FIRE))
				{
					GameForm.TitleMenuTime = 0;
				}
				// Wraps the cursor within the two visible rows: -1 becomes 1 and 2 becomes 0.
				if (GameForm.StatusY < 0)
				{
					GameForm.StatusY = 1;
				}
				if (GameForm.StatusY > 1)
				{
					GameForm.StatusY = 0;
				}
				GameForm.KeyPress = 0;
				errorFunc_ = 4390;
			}
			else if (state_ == STATE_SAVESLOT)
			{
				errorFunc_ = 4400;
				// Advances the animated slot cursor sprite that Draw paints next to the selected
				// row.
				apdat_.resCom_.seb[1].Frame();
				if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
				{
					// Wraps the slot index over two slots, so (0 - 1 + 2) % 2 = 1. The +2 keeps
					// the left operand non-negative.
					selectSave_ = (selectSave_ - 1 + 2) % 2;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
				{
					selectSave_ = (selectSave_ + 1 + 2) % 2;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
				{
					selectSaveType_ = (selectSaveType_ - 1 + 2) % 2;
				}
				if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
				{
					selectSaveType_ = (selectSaveType_ + 1 + 2) % 2;
				}
				// A suspend entry of -1 marks it as absent, and the row cannot stay selected then:
				// the cursor falls back to row 1.
				if (selectSaveType_ == 0 && apdat_.sysSave_.ints[8 + selectSave_] == -1)
				{
					selectSaveType_ = 1;
				}
				errorFunc_ = 4450;
				// The slot dialog pushed below has closed with a result: 0 continues, 1 starts a
				// new game, and 2 erases the selected entry. The system save is then written, and
				// a failed write is ignored. The dialog is always cleared, and the frame returns
				// false.
				if (dialog_ != null)
				{
					Log.Info("ダイアログ処理 " + dialog_.result_, null);
					if (dialog_.result_ == 0)
					{
						ContinueGame();
					}
					else if (dialog_.result_ == 1)
					{
						NewGame();
					}
					else if (dialog_.result_ == 2)
					{
						// The entry index is 8+slot for suspend data and 6+slot for regular saves,
						// for example 7 for slot 1's regular save.
						apdat_.sysSave_.ints[(selectSaveType_ == 0 ? 8 : 6) + selectSave_] = -1;
						try
						{
							apdat_.SaveSystem();
						}
						catch (System.Exception)
						{
						}
					}
					dialog_ = null;
					return false;
				}
				errorFunc_ = 4500;
				// Suspend data resumes at once. A regular save opens SubForm(12) at y 97 +
				// type*47, matching the 47-px row spacing, with the slot in value1_. An empty
				// entry starts a new game.
				if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
				{
					if (apdat_.sysSave_.ints[(selectSaveType_ == 0 ? 8 : 6) + selectSave_] != -1)
					{
						if (selectSaveType_ == 0)
						{
							ContinueGame();
							return true;
						}
						dialog_ = new SubForm(12, 136, 97 + selectSaveType_ * 47);
						dialog_.value1_ = selectSave_;
						return Push(dialog_);
					}
					else
					{
						NewGame();
					}
					return false;
				}
				// Soft label 3 returns to the menu, and ChangeState restores the menu labels.
				if (apdat_.IsPushSoftLabel(3))
				{
					ChangeState(STATE_MENU);
				}
				errorFunc_ = 4800;
			}
			// Whenever some sub-mode is active, it blanks both temporary soft labels and pushes
			// SubForm(9) to run it.
			if (GameForm.ModeForm != 0)
			{
				GameForm.SoftLabelTemp1 = " ";
				GameForm.SoftLabelTemp2 = " ";
				return Push(new SubForm(9));
			}
			return true;
		}

		/// <summary>
		/// Loads the selected entry; the second argument is true for suspend data. It then
		/// refreshes the GameForm world state, restarts the main BGM and swaps to the game form. A
		/// failure clears apdat_.save_ and shows an error dialog instead. An entry marked -1 only
		/// shows a no-data dialog.
		/// </summary>
		private void ContinueGame()
		{
			if (apdat_.sysSave_.ints[(selectSaveType_ == 0 ? 8 : 6) + selectSave_] != -1)
			{
				try
				{
					JSystem.Gc();
					// Stops sound 1 first, provided its state reports 2, so the title music does
					// not overlap the game BGM.
					if (apdat_.resSound_.sound[1].GetState() == 2)
					{
						apdat_.resSound_.sound[1].Stop();
					}
					apdat_.LoadGame(selectSave_, selectSaveType_ == 0);
					GameForm.SeadonChange();
					GameForm.CheckSchool();
					GameForm.ObjecRefresh = 1;
					GameForm.SoundBGM = GameForm.SoundMainBGM();
					apdat_.PlayBgm(GameForm.SoundBGM);
					GameForm.SerchSenmon2(1);
					GameForm.ModeForm = 0;
					GameForm.MainMode = 0;
					formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
					JSystem.Gc();
				}
				catch (System.Exception ex)
				{
					apdat_.save_ = null;
					if (Config.PRINT)
					{
						Log.Info(ex);
					}
					formMan_.Push(SubForm.MakeDialog("ロードに失敗しました"));
				}
				return;
			}
			formMan_.Push(SubForm.MakeDialog("セーブデータがありません"));
		}

		/// <summary>
		/// Builds the list of enabled map fields and opens SubForm(9) in mode 33, the same way as
		/// the menu's new-game path. Any exception clears apdat_.save_ and pushes an error dialog.
		/// </summary>
		private void NewGame()
		{
			try
			{
				GameForm.StatusY = 0;
				GameForm.TypeIndex = 0;
				GameForm.FormPageNow = 1;
				GameForm.ListMax = 0;
				for (int i = 0; i < GameForm.MapFieldMax; i++)
				{
					if (GameForm.MapFieldEnabled[i] >= 2)
					{
						GameForm.List[GameForm.ListMax++] = i;
					}
				}
				GameForm.imgRoad[1] = apdat_.resEvent_.img[18];
				GameForm.ModeForm = 33;
				Push(new SubForm(9));
			}
			catch (System.Exception ex)
			{
				apdat_.save_ = null;
				if (Config.PRINT)
				{
					Log.Info(ex);
				}
				apdat_.save_ = null;
				Push(SubForm.MakeDialog("ゲーム開始に失敗しました"));
			}
		}

		/// <summary>
		/// Clears the whole view to black and moves the origin so that a 240x240 logical area is
		/// centred. For example, a game width of 320 gives an x origin of (320-240)/2 = 40.
		/// </summary>
		public void SmartBeginPaint(Graphics g)
		{
			g.SetColor(0, 0, 0);
			g.FillRect(0f, 0f, view_.GetGameWidth(), view_.GetGameHeight());
			g.SetOrigin((view_.GetGameWidth() - 240) / 2, (view_.GetGameHeight() - 240) / 2);
		}

		/// <summary>
		/// Paints back to front: sky, background, rear petals, scrolling clouds, title text,
		/// scenery, front petals, animal, walkers, then the state overlay and the language button.
		/// Exceptions are caught and logged, so a failing frame does not propagate.
		/// </summary>
		public override void Draw(Graphics g)
		{
			errorFunc_ = 3000;
			base.Draw(g);
			SmartBeginPaint(g);
			try
			{
				errorFunc_ = 3010;
				g.SetColor(30, 139, 255);
				g.FillRect(0f, 0f, 240f, 47f);
				g.DrawImage(GameForm.imgEvent[0], 0f, -60f, 0, 64, 240, 360);
				DrawSakura(g, 0);
				// Each cloud slides left one pixel per 4 ticks and wraps every 240 px. Copies
				// placed 240 px further right fill the gap; at TitleTime 400 the offset is 100, so
				// the clouds sit at -80, 0, 80 and their copies at 160, 240, 320.
				g.DrawImage(GameForm.imgEvent[0], 20 - GameForm.TitleTime / 4 % 240, 40f, 87, 12, 63, 33);
				g.DrawImage(GameForm.imgEvent[0], 100 - GameForm.TitleTime / 4 % 240, 15f, 156, 1, 44, 29);
				g.DrawImage(GameForm.imgEvent[0], 180 - GameForm.TitleTime / 4 % 240, 35f, 202, 28, 37, 18);
				g.DrawImage(GameForm.imgEvent[0], 260 - GameForm.TitleTime / 4 % 240, 40f, 87, 12, 63, 33);
				g.DrawImage(GameForm.imgEvent[0], 340 - GameForm.TitleTime / 4 % 240, 15f, 156, 1, 44, 29);
				g.DrawImage(GameForm.imgEvent[0], 420 - GameForm.TitleTime / 4 % 240, 35f, 202, 28, 37, 18);
				// Before tick 51 these two pieces are drawn later, in front of the title and the
				// walkers; from tick 51 they are drawn here, behind them.
				if (GameForm.TitleTime > 50)
				{
					g.DrawImage(GameForm.imgEvent[1], 0f, 87f, 0, 170, 64, 42);
					g.DrawImage(GameForm.imgEvent[1], 64f, 58f, 64, 141, 176, 71);
				}
				// Clips the title text so that it stays above y 129 while it slides in from its
				// offset.
				g.SetClip(0f, -24f, 240f, 153f);
				if (MyFormBase.Jp())
				{
					g.DrawImage(GameForm.imgEvent[3], -8f, 7 + GameForm.TitleStringY / 10 - 20, 0, 0, 256, 105);
				}
				else
				{
					g.DrawImage(GameForm.imgEvent[3], -8f, 7 + GameForm.TitleStringY / 10 - 20, 0, 0, 256, 128);
				}
				g.ClearClip();
				g.DrawImage(GameForm.imgEvent[1], 7f, 142f, 116 * (GameForm.TitleTime / 16 % 2), 212, 30, 28);
				g.DrawImage(GameForm.imgEvent[1], 29f, 142f, 116 * (GameForm.TitleTime / 10 % 2) + 29, 212, 30, 28);
				g.DrawImage(GameForm.imgEvent[1], 51f, 142f, 116 * (GameForm.TitleTime / 10 % 2) + 58, 212, 30, 28);
				g.DrawImage(GameForm.imgEvent[1], 73f, 142f, 116 * (GameForm.TitleTime / 16 % 2) + 87, 212, 30, 28);
				DrawSakura(g, 1);
				if (GameForm.TitleTime <= 50)
				{
					g.DrawImage(GameForm.imgEvent[1], 0f, 87f, 0, 170, 64, 42);
					g.DrawImage(GameForm.imgEvent[1], 64f, 58f, 64, 141, 176, 71);
				}
				g.DrawImage(GameForm.imgEvent[1], 180f, 142f, 118, 80, 50, 51);
				// Vertical bob offsets in pixels. The index advances every 6 ticks, so one full
				// bob takes 96 ticks.
				int[] bobY = new int[]
				{
					0,
					-1,
					-2,
					-3,
					-3,
					-3,
					-2,
					-1,
					0,
					1,
					2,
					3,
					3,
					3,
					2,
					1
				};
				g.DrawImage(GameForm.imgEvent[1], 190f, 51 + bobY[GameForm.TitleTime / 6 % bobY.Length], 168, 80, 49, 58);
				// Draw advances the animal's timer. Frames go 0, 1, 2, 1, 0 over 90 ticks, then
				// the slot is freed, and nothing is drawn on the freeing tick.
				if (GameForm.TitleAnimalTime[0] > 0)
				{
					GameForm.TitleAnimalTime[0]++;
					int animalFrame = -1;
					if (GameForm.TitleAnimalTime[0] < 10)
					{
						animalFrame = 0;
					}
					else if (GameForm.TitleAnimalTime[0] < 30)
					{
						animalFrame = 1;
					}
					else if (GameForm.TitleAnimalTime[0] < 60)
					{
						animalFrame = 2;
					}
					else if (GameForm.TitleAnimalTime[0] < 80)
					{
						animalFrame = 1;
					}
					else if (GameForm.TitleAnimalTime[0] < 90)
					{
						animalFrame = 0;
					}
					else
					{
						GameForm.TitleAnimalTime[0] = 0;
					}
					if (animalFrame >= 0)
					{
						g.DrawImage(GameForm.imgAnimal[3], GameForm.TitleAnimalX[0], 200f, 18 * animalFrame, 0, 18, 18);
					}
				}
				int human;
				// Spawns walkers on a 300-tick cycle: slot 0 at phase 25 from the right, slot 1 at
				// phase 145 from the left, and slots 2 and 3 together at phase 185. Only in the
				// third cycle (TitleTime 785) do slots 2 and 3 use the alternate face and body.
				if (GameForm.TitleTime % 300 == 25)
				{
					human = 0;
					GameForm.TitleHumanMode[human] = 0;
					GameForm.TitleHumanTime[human] = 1;
					GameForm.TitleHumanX[human] = 240;
					GameForm.TitleHumanY[human] = 168;
					GameForm.TitleHumanFace[human] = 0;
					GameForm.TitleHumanBody[human] = 0;
				}
				if (GameForm.TitleTime % 300 == 145)
				{
					human = 1;
					GameForm.TitleHumanMode[human] = 1;
					GameForm.TitleHumanTime[human] = 1;
					GameForm.TitleHumanX[human] = -20;
					GameForm.TitleHumanY[human] = 168;
					GameForm.TitleHumanFace[human] = 35;
					GameForm.TitleHumanBody[human] = 1;
				}
				if (GameForm.TitleTime % 300 == 185)
				{
					if (GameForm.TitleTime / 300 == 2)
					{
						human = 2;
						GameForm.TitleHumanMode[human] = 2;
						GameForm.TitleHumanTime[human] = 1;
						GameForm.TitleHumanX[human] = -20;
						GameForm.TitleHumanY[human] = 169;
						GameForm.TitleHumanFace[human] = 63;
						GameForm.TitleHumanBody[human] = 46;
						human = 3;
						GameForm.TitleHumanMode[human] = 2;
						GameForm.TitleHumanTime[human] = 1;
						GameForm.TitleHumanX[human] = -40;
						GameForm.TitleHumanY[human] = 169;
						GameForm.TitleHumanFace[human] = 24;
						GameForm.TitleHumanBody[human] = 45;
					}
					else
					{
						human = 2;
						GameForm.TitleHumanMode[human] = 2;
						GameForm.TitleHumanTime[human] = 1;
						GameForm.TitleHumanX[human] = -20;
						GameForm.TitleHumanY[human] = 169;
						GameForm.TitleHumanFace[human] = 4;
						GameForm.TitleHumanBody[human] = 6;
						human = 3;
						GameForm.TitleHumanMode[human] = 2;
						GameForm.TitleHumanTime[human] = 1;
						GameForm.TitleHumanX[human] = -40;
						GameForm.TitleHumanY[human] = 169;
						GameForm.TitleHumanFace[human] = 24;
						GameForm.TitleHumanBody[human] = 7;
					}
				}
				for (int i = 0; i < GameForm.TitleHumanTime.Length; i++)
				{
					if (GameForm.TitleHumanTime[i] > 0)
					{
						GameForm.DrawHuman(g, GameForm.TitleHumanX[i], GameForm.TitleHumanY[i], GameForm.TitleHumanFace[i], GameForm.TitleHumanBody[i], GameForm.TitleHumanAnime[i]);
					}
				}
				if (Config.TRIAL_VERSION)
				{
					g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
					int liteY = -4;
					// Keeps the label at least 1 px below the top of the screen when the centring
					// origin leaves little margin.
					if (g.GetOriginY() + liteY < 1)
					{
						liteY = 1;
					}
					g.DrawStringBold(System.String.Empty + "Lite版", 235f, liteY, Graphics.GetColorOfRGB(0, 0, 0), 4);
				}
				errorFunc_ = 3200;
				if (state_ == STATE_MENU)
				{
					errorFunc_ = 3300;
					if (GameForm.TitleMenuTime < 260 && GameForm.ModeForm == 0)
					{
						errorFunc_ = 3310;
						g.DrawImage(GameForm.imgEvent[1], 3f, 176f, 0, 80, 118, 61);
						g.SetColor(58, 209, 133);
						g.DrawString("スタート", 62f, 190f, 2);
						if (Config.TRIAL_VERSION)
						{
							g.DrawString("正式版へ", 62f, 210f, 2);
						}
						else
						{
							g.DrawString("ハイスコア", 62f, 210f, 2);
						}
						// The cursor sits on the row given by StatusY (y 190 or 210) and shifts 0
						// to 2 px right, changing every 5 ticks.
						g.DrawImage(GameForm.imgMain, (float)(96 + focusAnime / 5 % 3), (float)(190 + 20 * GameForm.StatusY), 66, 0, 16, 10);
						errorFunc_ = 3330;
						g.SetColor(246, 246, 229);
						if (GameForm.StatusY == 0)
						{
							g.DrawString("スタート", 62f, 190f, 2);
						}
						else if (GameForm.StatusY == 1)
						{
							if (Config.TRIAL_VERSION)
							{
								g.DrawString("正式版へ", 62f, 210f, 2);
							}
							else
							{
								g.DrawString("ハイスコア", 62f, 210f, 2);
							}
						}
						errorFunc_ = 3350;
						{
						    // Registers one touch row per menu item. The value packs category
						    // 0x30000 in the high 16 bits with the row index in the low bits,
						    // which SetTouchValue maps onto StatusY.
						    for (var f = 0; f < 2; f++)
						    {
						        GameView.AddTouch(g, 0, 3, 190 + 20 * f - 4, 118, 20, 196608 | f);
						    }
						}
					}
					else
					{
						// A full-screen touch area while the menu is hidden.
						GameView.AddTouch(g, 4, -1000, -1000, 2000, 2000, 0);
					}
					errorFunc_ = 3390;
				}
				else if (state_ == STATE_SAVESLOT)
				{
					errorFunc_ = 3400;
					int windowTop = 0;
					GameForm.DrawWindow(g, 198, 146, windowTop, LT("セーブスロット ") + ((Jp() ? System.String.Empty : " ") + (selectSave_ + 1) + "/2"));
					if (Active())
					{
						// Left and right arrow touch targets. They wobble inward and outward by up
						// to 3 px with frame_.
						GameView.AddTouch(g, 1, 34 - frame_ % 20 / 5, 54, apdat_.resCom_.seb[0], 3, 16);
						GameView.AddTouch(g, 1, 203 + frame_ % 20 / 5, 54, apdat_.resCom_.seb[0], 1, 18);
					}
					int rowY = windowTop + 74 + 6;
					errorFunc_ = 3410;
					g.SetColor(60, 100, 200);
					if (selectSaveType_ == 0)
					{
						g.DrawString("中断データから再開", 120f, rowY - 11, 2);
					}
					else
					{
						g.DrawString("セーブデータを読込", 120f, rowY - 11, 2);
					}
					int boxX = 29;
					int boxWidth = 181;
					int boxHeight = 41;
					errorFunc_ = 3420;
					rowY += 4;
					// Row 0 shows the suspend entry and row 1 the regular save, each 47 px apart.
					// The stored value is -1 for none, otherwise a packed date.
					for (int j = 0; j < 2; j++)
					{
						errorFunc_ = 3430;
						GameForm.DrawBox(g, boxX, rowY, boxX + boxWidth, rowY + boxHeight);
						int saveDate = apdat_.sysSave_.ints[(j == 0 ? 8 : 6) + selectSave_];
						// An absent suspend entry is drawn dimmed under a black overlay and gets
						// no touch area, consistent with Update refusing to select it.
						if (saveDate == -1 && j == 0)
						{
							apdat_.resCom_.DrawSeb(g, boxX + 10, rowY + 15, 5, 1);
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString("中断データなし", (float)(7 + boxX + boxWidth / 2), (float)(rowY + 15), 2);
							g.SetRenderMode(1, 128);
							g.SetColor(0, 0, 0);
							g.FillRect((float)boxX, (float)rowY, (float)boxWidth, (float)boxHeight);
							g.SetRenderMode();
							if (selectSaveType_ == j && apdat_.IsTopForm(this))
							{
								apdat_.resCom_.seb[1].Draw(g, 7 + boxX + boxWidth - 40, rowY + 21, apdat_.resCom_.img, -1);
							}
						}
						else if (saveDate == -1 && j == 1)
						{
							if (selectSaveType_ == j)
							{
								g.SetColor(Graphics.GetColorOfRGB(200, 200, 255));
								g.FillRect(7 + boxX + boxWidth / 2 - 36 - 5, rowY + 15 - 1, 82f, 14f);
							}
							// Touch category 0x20000 with the row index; SetTouchValue turns a tap
							// into selectSaveType_.
							GameView.AddTouch(g, 3, 0, rowY - 5, 240, boxHeight + 10, 131072 | j);
							apdat_.resCom_.DrawSeb(g, boxX + 10, rowY + 15, 5, 0);
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString("空きスロット", (float)(7 + boxX + boxWidth / 2), (float)(rowY + 15), 2);
							if (selectSaveType_ == j && apdat_.IsTopForm(this))
							{
								apdat_.resCom_.seb[1].Draw(g, 7 + boxX + boxWidth - 40, rowY + 21, apdat_.resCom_.img, -1);
							}
						}
						else
						{
							if (selectSaveType_ == j)
							{
								g.SetColor(Graphics.GetColorOfRGB(200, 200, 255));
								g.FillRect(7 + boxX + 90 - 48 - 5 - (Jp() ? 0 : 6), rowY + 7 - 1, 106 + (Jp() ? 0 : 18), 14f);
							}
							GameView.AddTouch(g, 3, 0, rowY - 5, 240, boxHeight + 10, 131072 | j);
							apdat_.resCom_.DrawSeb(g, boxX + 10, rowY + 6, 5, (j == 0) ? 1 : 0);
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString(LF("11,,+1"), apdat_.sysSave_.strs[(j == 0 ? 6 : 2) + selectSave_], (float)(7 + boxX + 90), (float)(rowY + 7), 2);
							// The stored date is packed as year*10000 + month*100 + week, so 30412
							// shows year 3, month 4, week 12. The -1 here and the +1 when
							// formatting cancel out.
							int year = saveDate / 10000 - 1;
							int month = saveDate % 10000 / 100 - 1;
							int week = saveDate % 100 - 1;
							g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
							g.DrawString(LF("10,,+2"), LT("<0>年<1>月<2>週", StringUtil.FormatString(JString.ValueOf(year + 1), 2, ' ') + "\t" + StringUtil.FormatString(JString.ValueOf(month + 1), 2, ' ', false) + "\t" + JString.ValueOf(week + 1)), (float)(7 + boxX + 70 - 72), (float)(rowY + 24));
							// Money for the entry is stored as a string: index 8+slot for suspend
							// data and 4+slot for regular saves. It is parsed as a long for
							// display.
							g.DrawString(YEN(JLong.ParseLong(apdat_.sysSave_.strs[(j == 0 ? 8 : 4) + selectSave_])), (float)(boxX + 172), (float)(rowY + 24), 4);
							if (selectSaveType_ == j && apdat_.IsTopForm(this))
							{
								apdat_.resCom_.seb[1].Draw(g, 7 + boxX + 151 + (MyFormBase.Jp() ? 0 : 12), rowY + 12, apdat_.resCom_.img, -1);
							}
						}
						rowY += 47;
					}
					errorFunc_ = 3500;
					rowY -= 2;
					g.SetColor(Graphics.GetColorOfRGB(125, 158, 116));
					g.DrawString("データを選択してください", 120f, rowY, 2);
				}
				if (!GameDefines.NoLanguageFrom)
				{
					LanguageForm.DrawButton(g, () => {
						formMan_.ChangeCurrentForm(apdat_.frmBoot_, false);
					}, 20);
				}
			}
			catch (System.Exception ex)
			{
				Log.Info(ex);
			}
		}

		/// <summary>
		/// Uses the SDK quit call when GameDefines asks for it. Otherwise it pushes a confirmation
		/// dialog tagged with GAMEEND_DIALOG_ID, which Update answers on a later frame.
		/// </summary>
		public bool ExitGame()
		{
			if (GameDefines.B_NeedCallSDKQuit)
			{
				TalkingDataGA.DoSDKCallQuit();
				return true;
			}
			dialog_ = SubForm.MakeDialog(LT("ゲームを終了します"));
			dialog_.dialogId_ = GAMEEND_DIALOG_ID;
			return formMan_.Push(dialog_);
		}

		/// <summary>
		/// Draws the petals of one layer: TMode 0 is drawn behind the scenery and 1 in front,
		/// picked by each petal's random side bit. Positions advance only while no sub-mode is
		/// active. The sprite cycles through six frames, each held 9 ticks, and a petal is freed
		/// once its pixel Y passes 170.
		/// </summary>
		public void DrawSakura(Graphics g, int TMode)
		{
			for (int i = 0; i < GameForm.TitleSakuraTime.Length; i++)
			{
				if (GameForm.TitleSakuraTime[i] > 0 && GameForm.TitleSakuraOmote[i] == TMode)
				{
					if (GameForm.ModeForm == 0)
					{
						GameForm.TitleSakuraTime[i]++;
						GameForm.TitleSakuraX[i] += GameForm.TitleSakuraPowerX[i];
						GameForm.TitleSakuraY[i] += GameForm.TitleSakuraPowerY[i];
					}
					if (GameForm.TitleSakuraTime[i] / 9 % 6 == 0)
					{
						g.DrawImage(GameForm.imgEvent[1], (float)(GameForm.TitleSakuraX[i] / 10), (float)(GameForm.TitleSakuraY[i] / 10), 36, 142, 8, 8);
					}
					else if (GameForm.TitleSakuraTime[i] / 9 % 6 == 1)
					{
						g.DrawImage(GameForm.imgEvent[1], (float)(GameForm.TitleSakuraX[i] / 10), (float)(GameForm.TitleSakuraY[i] / 10), 36, 151, 8, 8);
					}
					else if (GameForm.TitleSakuraTime[i] / 9 % 6 == 2)
					{
						g.DrawImage(GameForm.imgEvent[1], (float)(GameForm.TitleSakuraX[i] / 10), (float)(GameForm.TitleSakuraY[i] / 10), 44, 142, 8, 8);
					}
					else if (GameForm.TitleSakuraTime[i] / 9 % 6 == 3)
					{
						g.DrawImage(GameForm.imgEvent[1], (float)(GameForm.TitleSakuraX[i] / 10), (float)(GameForm.TitleSakuraY[i] / 10), 36, 151, 8, 8);
					}
					else if (GameForm.TitleSakuraTime[i] / 9 % 6 == 4)
					{
						g.DrawImage(GameForm.imgEvent[1], (float)(GameForm.TitleSakuraX[i] / 10), (float)(GameForm.TitleSakuraY[i] / 10), 36, 142, 8, 8);
					}
					else if (GameForm.TitleSakuraTime[i] / 9 % 6 == 5)
					{
						g.DrawImage(GameForm.imgEvent[1], (float)(GameForm.TitleSakuraX[i] / 10), (float)(GameForm.TitleSakuraY[i] / 10), 44, 142, 8, 8);
					}
					if (GameForm.TitleSakuraY[i] / 10 > 170)
					{
						GameForm.TitleSakuraTime[i] = 0;
					}
				}
			}
		}

		public override bool Resume()
		{
			return base.Resume();
		}

		/// <summary>
		/// Releases the title resources and nulls the reference so that a repeated Finish does
		/// nothing more.
		/// </summary>
		public override bool Finish()
		{
			base.Finish();
			if (resTitle_ != null)
			{
				resTitle_.Dispose();
			}
			resTitle_ = null;
			GamePad.versionVisible_ = false;
			return true;
		}

		/// <summary>
		/// Looks up the soft-key pair for the state, sets those labels, then records the state.
		/// </summary>
		private void ChangeState(int state)
		{
			int[] labels = softLabels_[state];
			if (labels != null)
			{
				SetSoftLabel(AppData.softLabels_[labels[0]], AppData.softLabels_[labels[1]], null, null);
			}
			state_ = state;
		}

		public override int GetTouchValue(int type, int index)
		{
			Log.Info("getTouchValue(" + type + "," + index + ")", null);
			// Keeps only the high 16 bits, the category. The low bits carry a row index that these
			// cases do not need.
			type = (int)(type & 4294901760L);
			switch (type)
			{
			// The 0x20000 category reports the selected row for the current state. For other
			// states it falls through to the base class.
			case 131072:
				if (state_ == STATE_SAVESLOT)
				{
					return selectSaveType_;
				}
				if (state_ == STATE_NEWGAME)
				{
					return newGameSelect_;
				}
				break;
			case 196608:
				return GameForm.StatusY;
			}
			return base.GetTouchValue(type, index);
		}

		/// <summary>
		/// Mirrors GetTouchValue: a tapped row's value becomes the save-slot row, the new-game
		/// choice or the menu cursor, depending on category and state.
		/// </summary>
		public override void SetTouchValue(int type, int value)
		{
			type = (int)(type & 4294901760L);
			switch (type)
			{
			case 131072:
				if (state_ == STATE_SAVESLOT)
				{
					selectSaveType_ = value;
				}
				else if (state_ == STATE_NEWGAME)
				{
					newGameSelect_ = value;
				}
				return;
			case 196608:
				GameForm.StatusY = value;
				return;
			}
			base.SetTouchValue(type, value);
		}

		/// <summary>
		/// Returns whatever LanguageForm.OnTouchEvent reports; this form adds no touch handling of
		/// its own.
		/// </summary>
		public override bool OnTouchEvent(TouchEvent e)
		{
			if (!LanguageForm.OnTouchEvent(e))
			{
				return false;
			}
			return true;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
