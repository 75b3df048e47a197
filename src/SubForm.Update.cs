/*
 * Runs the per-frame behaviour of SubForm. Update checks type_ to pick which kind of form this is:
 * select dialog, test list, menu, save menu, save progress, main game loop or timed wait. It
 * returns the result of Push or Pop when the form stack changes, and true when the form stays. A
 * child dialog is kept in dialog_, and its result_ is read on a later frame, once the dialog has
 * popped. DrawNinki and DrawMenu are drawing helpers. They read static GameForm fields such as
 * StatusY, FormTime and MenuSubTime, which the input branches of Update also change.
 */
namespace form
{

    using cfg = bririlin.common.cfg.Config;

    using Log = bririlin.unity.util.Log;
    using Canvas = bririlin.unity.ui.Canvas;
    using Graphics = bririlin.unity.ui.Graphics;
    using StringUtil = bririlin.unity.util.StringUtil;

    using Data = main.AppData;

    using GameView = surface.GameView;

    using TouchOption = bririlin.unity.surface.TouchOption;

    public partial class SubForm : MyFormBase
    {
        /// <summary>
        /// Values of type_ that Update compares against. The other kinds are compared as plain
        /// numbers.
        /// </summary>
        public const int TYPE_TEST = 10;
        public const int TYPE_TEST2 = 11;
        public const int TYPE_SAVE_MENU = 12;

        /// <summary>
        /// Two button labels separated by a tab, passed to MakeDialog for each yes/no confirmation
        /// below.
        /// </summary>
        public const string BUTTONSTR_HAI_IIE = "はい\tいいえ"; //$NON-NLS-1$
        public const int TITLE_HEIGHT = 16;
        private Data apdat_;
        private Canvas canvas_;

        private FormManager formMan_;
        /// <summary>
        /// Selects the branch taken in Update. Branches exist for 0 to 9 and for the three TYPE_
        /// constants.
        /// </summary>
        public int type_;
        /// <summary>
        /// Reset to false at the start of every Update call, after base.Update.
        /// </summary>
        public bool untilActiveHide_;

        // MENU用
        private int select_;

        /// <summary>
        /// Base position for the type 4 submenu that type 3 pushes, at x_ + 64 and y_ + 19 *
        /// select_ + 1.
        /// </summary>
        private int x_;
        private int y_;
        /// <summary>
        /// Advanced once per processed frame and wrapped with modulo int.MaxValue, so it never goes
        /// negative.
        /// </summary>
        private int loopCounter_;

        /// <summary>
        /// Its length bounds select_ in types 1 and 2. It must be non-empty, because it is the
        /// divisor of the modulo there.
        /// </summary>
        private string[] selectButtons_;
        /// <summary>
        /// Countdown for type 8: decremented each frame, and the form pops once it reaches zero or
        /// below.
        /// </summary>
        public int value1_;

        // SAVE
        private string text_;

        /// <summary>
        /// Dialog pushed by this form. On the next Update after the dialog returns, its result_
        /// (and for type 4 its dialogId_) is read and the field is cleared, so each answer is
        /// handled once.
        /// </summary>
        private SubForm dialog_;
        /// <summary>
        /// Step of the type 7 save: 0 waits a frame, 1 performs the save, 2 waits for confirmation.
        /// </summary>
        private int saveState_;
        /// <summary>
        /// While positive, Update only redraws all forms and counts down. For example, wait_ = 2
        /// means frame one draws and returns at 1, and frame two draws, reaches 0 and goes on to
        /// normal handling in that same frame.
        /// </summary>
        public int wait_;

        /// <summary>
        /// Set to 1 by the debug key check in Update. Nothing in this form clears it.
        /// </summary>
        internal int TDialogSkip;
        /// <summary>
        /// Last GameForm.ModeForm seen by the type 9 branch. A difference forces a full redraw of
        /// all forms.
        /// </summary>
        private int ZenkaiForm;

        /// <summary>
        /// Set to 99 on the dialog that type 4 opens from soft label 11. A result of 0 then opens
        /// the site instead of removing every form.
        /// </summary>
        public int dialogId_;
        /// <summary>
        /// For types 1 and 2, the chosen button index. For the save menu, -1 for cancel or the row
        /// 0 to 2 that was confirmed.
        /// </summary>
        public int result_;

        /// <summary>
        /// Draws a panel of eight values laid out as two columns (i / 4) by four rows (i % 4).
        /// TMode 0 shows the current values. TMode 1 shows changes, animated by GameForm.FormTime.
        /// </summary>
        public void DrawNinki(Graphics g, int TMode)
        {
            int i;
            GameForm.DrawBox(g, 17, 85, 219, 195);

            // Registers a touch area beside the panel with id 1 << 20.
            GameView.AddTouch(g, 12, 219, 86, 3, 107, 1 << 20, TouchOption.Create(1, 1, 0));

            g.SetColor(60, 100, 200);
            if (TMode == 0)
            {
                g.DrawString("入学希望者", 32, 70); //$NON-NLS-1$
            }
            else
            {
                g.DrawString("入学希望者の変化", 32, 70); //$NON-NLS-1$
            }
            g.DrawString("合計", 148, 70); //$NON-NLS-1$

            // 見込み
            int total = 0;
            // Sums all eight cells. In change mode, with FormUnload equal to 1, NinkiHenka is
            // added so the total shows the values after the change.
            for (i = 0; i < 8; i++)
            {
                if (GameForm.FormUnload == 1 && TMode == 1)
                {
                    total += GameForm.SchoolNinki[i % 4][i / 4] + GameForm.NinkiHenka[i % 4][i / 4];
                }
                else
                {
                    total += GameForm.SchoolNinki[i % 4][i / 4];
                }
            }
            GameForm.DrawYen(g, 208, 72, total, 0, 1, 1);

            g.SetColor(60, 100, 200);
            g.DrawString("昨年からの全体の伸び", 32, 198); //$NON-NLS-1$
            int growth = 0;

            // Growth is an integer percentage against SchoolKakoNinki, guarded against dividing by
            // zero. For example, a total of 550 against 500 gives 55000 / 500 - 100 = 10.
            if (GameForm.SchoolKakoNinki > 0)
            {
                growth = total * 100 / GameForm.SchoolKakoNinki - 100;
            }
            // Positive and negative growth use different last arguments to DrawYen and different
            // icons from imgMain (source x 213 versus 222).
            if (growth > 0 && GameForm.SchoolKakoNinki > 0)
            {
                GameForm.DrawYen(g, 198, 200, total * 100 / GameForm.SchoolKakoNinki - 100, 2, 1, 0);
                g.DrawImage(GameForm.imgMain, 199, 201, 213, 113, 9, 9);
            }
            else if (growth < 0 && GameForm.SchoolKakoNinki > 0)
            {
                GameForm.DrawYen(g, 198, 200, total * 100 / GameForm.SchoolKakoNinki - 100, 2, 1, 1);
                g.DrawImage(GameForm.imgMain, 199, 201, 222, 113, 9, 9);
            }
            else if (growth == 0)
            {
                // With no past value, growth stays 0, so the plain total is drawn instead.
                // Otherwise 0 means the integer percentage truncated to zero. For example, 501
                // against 500 gives 50100 / 500 - 100 = 0, which shows the same-value string.
                if (GameForm.SchoolKakoNinki == 0)
                {
                    GameForm.DrawYen(g, 208, 200, total, 2, 1, 0);
                }
                else
                {
                    g.DrawString("同じ", 204, 198, 4); //$NON-NLS-1$
                }
            }

            // 男女アイコン
            g.SetClip(0, 90, 240, 19);
            // The clip set just above limits both sprites to a 19-pixel band starting at y 90.
            GameForm.DrawHuman(g, 82, 90, 0, (int)GameForm.SeifukuKigae[0][0], 6); // 男（後ろ）
            GameForm.DrawHuman(g, 150, 90, 35, (int)GameForm.SeifukuKigae[1][0], 6); // 女（後ろ）
            g.ClearClip();

            g.SetColor(60, 100, 200);
            g.DrawString("男子", 109, 95); //$NON-NLS-1$
            g.SetColor(255, 100, 100);
            g.DrawString("女子", 177, 95); //$NON-NLS-1$
            g.SetColor(60, 100, 200);
            // Row labels are 18 pixels apart, matching the row formula 128 + 18 * (i % 4) - 10
            // used for the values.
            g.DrawString(LF(",-4"), "ご近所", 32, 116); //$NON-NLS-2$  //$NON-NLS-1$
            g.DrawString(LF(",-4"), "文化系", 32, 134); //$NON-NLS-2$  //$NON-NLS-1$
            g.DrawString(LF(",-4"), "体育系", 32, 152); //$NON-NLS-2$  //$NON-NLS-1$
            g.DrawString(LF(",-4"), "進学派", 32, 170); //$NON-NLS-2$  //$NON-NLS-1$

            int o = 0;
            for (i = 0; i < 8; i++)
            {
                int ninki = 0;

                // Up to FormTime 43, only nonzero deltas are shown, and only during frames 6 to 15
                // and 23 to 43. This makes the deltas appear in two timed phases. Each delta sits
                // at x 98 + 68 * column and y 118 + 18 * row.
                if (GameForm.FormTime <= 43)
                {
                    if (GameForm.NinkiHenka[i % 4][i / 4] != 0)
                    {
                        o = 1;
                        if (GameForm.FormTime >= 6 && GameForm.FormTime <= 15 || GameForm.FormTime >= 23 && GameForm.FormTime <= 43)
                        {
                            if (GameForm.NinkiHenka[i % 4][i / 4] > 0)
                            {
                                GameForm.DrawYen(g, 98 + i / 4 * 68, 128 + 18 * (i % 4) - 10, GameForm.NinkiHenka[i % 4][i / 4], 2, 1, 0);
                            }
                            else if (GameForm.NinkiHenka[i % 4][i / 4] < 0)
                            {
                                GameForm.DrawYen(g, 98 + i / 4 * 68, 128 + 18 * (i % 4) - 10, GameForm.NinkiHenka[i % 4][i / 4], 2, 1, 1);
                            }
                        }
                    }
                }
                else
                {
                    // After frame 43, the new value slides into a 12-pixel clipped row. For a
                    // rise, slide starts at 17 on frame 44 and reaches 0 at frame 61, so the text
                    // moves up into place. A fall uses the mirrored slide, moving down from above.
                    // Both are clamped at 0.
                    o = 1;
                    int slide = 0;
                    g.SetClip(0, 128 + 18 * (i % 4) - 10, 240, 12);
                    if (GameForm.NinkiHenka[i % 4][i / 4] > 0)
                    {
                        g.SetColor(30, 30, 255);
                        slide = 18 - (GameForm.FormTime - 43);
                        if (slide < 0)
                        {
                            slide = 0;
                        }
                        GameForm.DrawYen(g, 98 + i / 4 * 68, 128 + 18 * (i % 4) - 10 + slide, GameForm.SchoolNinki[i % 4][i / 4] +
                            GameForm.NinkiHenka[i % 4][i / 4], 0, 1, 0);
                    }
                    else if (GameForm.NinkiHenka[i % 4][i / 4] < 0)
                    {
                        g.SetColor(255, 30, 30);
                        slide = -18 + (GameForm.FormTime - 43);
                        if (slide > 0)
                        {
                            slide = 0;
                        }
                        // The negative branch passes the negated sum with last argument 1. The
                        // zero-change branch below draws the sum with slide left at 0.
                        GameForm.DrawYen(g, 98 + i / 4 * 68, 128 + 18 * (i % 4) - 10 + slide, -(GameForm.SchoolNinki[i % 4][i / 4] +
                            GameForm.NinkiHenka[i % 4][i / 4]), 0, 1, 1);
                    }
                    else
                    {
                        GameForm.DrawYen(g, 98 + i / 4 * 68, 128 + 18 * (i % 4) - 10 + slide, GameForm.SchoolNinki[i % 4][i / 4] +
                            GameForm.NinkiHenka[i % 4][i / 4], 0, 1, 1);
                    }
                    g.ClearClip();
                }

                // ゲージ
                if (GameForm.FormUnload == 1 && TMode == 1)
                {
                    // The gauge uses the same after-change condition as the total above, so the
                    // bars and the total agree.
                    ninki = GameForm.SchoolNinki[i % 4][i / 4] + GameForm.NinkiHenka[i % 4][i / 4];
                }
                else
                {
                    ninki = GameForm.SchoolNinki[i % 4][i / 4];
                }
                int gauge = 0;

                // Piecewise width in pixels: 0 to 299 maps to 0 to 23, 300 to 499 maps to 24 to
                // 29, and 500 and up add 8 pixels per 499. For example, 150 gives 12, 400 gives 24
                // + 600 / 200 = 27, and 999 gives 38.
                if (ninki < 300)
                {
                    gauge = 24 * ninki / 300;
                }
                else if (ninki < 500)
                {
                    gauge = 24 + 6 * (ninki - 300) / 200;
                }
                else
                {
                    gauge = 30 + 8 * (ninki - 500) / 499;
                }
                // Any positive value shows at least a 1-pixel bar, even when integer division gave
                // 0.
                if (gauge == 0 && ninki > 0)
                {
                    gauge = 1;
                }
                if (gauge > 0)
                {
                    // Two layered strips from source rows 107 and 115, then a 1-pixel end cap
                    // drawn at x + gauge.
                    g.DrawImage(GameForm.imgMain, 101 + i / 4 * 68, 128 + 18 * (i % 4) - 8, 131, 107, gauge, 8);
                    g.DrawImage(GameForm.imgMain, 101 + i / 4 * 68, 128 + 18 * (i % 4) - 8, 131, 115, gauge, 8);
                    g.DrawImage(GameForm.imgMain, 101 + i / 4 * 68 + gauge, 128 + 18 * (i % 4) - 8, 131, 107, 1, 8);
                }

                // In change mode, once FormTime passes 66 (18 - (FormTime - 43) < -5), an
                // indicator blinks. Its height alternates between 0 and 3 every 8 frames through
                // FormTime / 8 % 2.
                if (TMode == 1 && 18 - (GameForm.FormTime - 43) < -5)
                {
                    g.DrawImage(GameForm.imgMain, 212, 206, 60, 0, 6, 3 * (GameForm.FormTime / 8 % 2));
                }
            }
        }

        /// <summary>
        /// Same as the full overload, with TForm passed as -1.
        /// </summary>
        public void DrawMenu(Graphics g, string[] T_Menu, int tx, int ty,
                int TStatusY)
        {
            DrawMenu(g, T_Menu, tx, ty, TStatusY, -1);
        }

        /// <summary>
        /// Draws a vertical menu at tx, ty with row TStatusY highlighted, plus its touch areas and
        /// a cursor. The graphics origin is saved, set to 0,0 and restored at the end. Linear
        /// filtering is turned off for the scaled images and restored before the cursor. Each row
        /// is 20 * 130 / 100 = 26 pixels high.
        /// </summary>
        public void DrawMenu(Graphics g, string[] T_Menu, int tx, int ty,
                int TStatusY, int TForm)
        {
            int i;
            int T_SizeY = 130;
            int ox = g.GetOriginX();
            int oy = g.GetOriginY();
            g.SetOrigin(0, 0);
            bool tempFilter = canvas_.IsLinearFilterEnable();
            canvas_.SetLinearFilterEnable(false);

            // メニュー虫眼鏡
            GameForm.MenuSubTime++;
            // MenuSubTime rises by one per call, capped at 3, so the frame and rows grow over
            // three calls. For example, a width of 73 goes 24, 48, 73.
            if (GameForm.MenuSubTime > 3)
            {
                GameForm.MenuSubTime = 3;
            }
            // Frame height is 3 plus 26 per item. For example, four items give 107.
            int T_MenuWindowSizeY = 3 + T_Menu.Length * 20 * T_SizeY / 100;
            g.SetColor(83, 54, 13);
            // Width is 73 when Jp() is true and 80 otherwise. The outer rectangle is 2 pixels
            // wider.
            g.DrawRect(tx - 1, ty - 1, ((Jp() ? 73 : 80) + 2) * GameForm.MenuSubTime / 3, (T_MenuWindowSizeY * GameForm.MenuSubTime / 3) - 1);
            g.SetColor(157, 101, 24);
            g.DrawRect(tx - 1 + 1, ty - 1 + 1, (Jp() ? 73 : 80) * GameForm.MenuSubTime / 3, ((T_MenuWindowSizeY - 2) * GameForm.MenuSubTime / 3) - 1);

            for (i = 0; i < T_Menu.Length; i++)
            {
                // Each row background is scaled from source (0,10) at the current growth fraction.
                // The highlighted row below uses source (0,30).
                g.DrawScaledImage(GameForm.imgMain, tx, ty + (20 * T_SizeY / 100) * i,
                    (Jp() ? 73 : 80) * GameForm.MenuSubTime / 3, (20 * T_SizeY / 100) * GameForm.MenuSubTime / 3, 0, 10, 73 * GameForm.MenuSubTime / 3, 20 * GameForm.MenuSubTime / 3);
                // Touch ids put the row index in the low bits under flag 1 << 17. Touch areas use
                // the full row size even while the frame is still growing.
                GameView.AddTouch(g, 9, tx, ty + (20 * T_SizeY / 100) * i, Jp() ? 73 : 80, 20 * T_SizeY / 100,
                    1 << 17 | i);
            }

            // 選択されているメニュー
            g.DrawScaledImage(GameForm.imgMain, tx, ty + (20 * T_SizeY / 100) * TStatusY,
                (Jp() ? 73 : 80) * GameForm.MenuSubTime / 3, (20 * T_SizeY / 100) * GameForm.MenuSubTime / 3, 0, 30,
                73 * GameForm.MenuSubTime / 3, 20 * GameForm.MenuSubTime / 3);

            // 文字列描画
            g.SetColor(23, 40, 91);
            // The selected row gets light text and the others dark text, drawn over the highlight
            // image.
            for (i = 0; i < T_Menu.Length; i++)
            {
                if (TStatusY == i)
                {
                    g.SetColor(242, 241, 239);
                }
                else
                {
                    g.SetColor(60, 40, 10);
                }
                // The y offset reduces to ty + 8 + 26 * i.
                g.DrawString(LF("11,-3,+1"), T_Menu[i], tx + 10, ty + 1 + (20 * T_SizeY / 100) * i + 12 + 4 - 12 + 3);
            }

            // カーソル
            canvas_.SetLinearFilterEnable(tempFilter);
            // The cursor x reduces to tx - 5 + width + 1, plus a 1-pixel wobble from KeyAnimeT / 3
            // % 2. It is placed 4 pixels below the top of the selected row.
            g.DrawImage(GameForm.imgMain, tx - 52 + 120 - 73 + (Jp() ? 73 : 80) + (GameForm.KeyAnimeT / 3 % 2) + 1, ty + 1 + TStatusY * (20 * T_SizeY / 100) + 4, 66, 0, 16, 10);
            g.SetOrigin(ox, oy);
        }

        /// <summary>
        /// Returns true whatever base.Finish returns.
        /// </summary>
        public override bool Finish()
        {
            base.Finish();

            return true;
        }

        /// <summary>
        /// Logs the resume, then returns base.Resume's result.
        /// </summary>
        public override bool Resume()
        {
            Log.Info("レジュームされました", null); //$NON-NLS-1$
            return base.Resume();
        }

        private bool _update(int frameCount)
        {
            return true;
        }

        /// <summary>
        /// メニューの動作を記述します.
        /// </summary>
        public override bool Update()
        {
            // The base update runs first and its result is ignored. This form's own branch decides
            // the return value.
            base.Update();
            // Debug builds only: holding key state 32 sets TDialogSkip.
            if (cfg.DEBUG)
            {
                if (canvas_.CheckKeyState(32))
                {
                    TDialogSkip = 1;
                }
            }
            untilActiveHide_ = false;

            // Returns early while the wait is still counting down. On the frame it reaches 0,
            // processing falls through to the type branch.
            if (wait_ > 0)
            {
                formMan_.DrawAllForms();
                wait_--;
                if (wait_ > 0)
                {
                    return true;
                }
            }
            loopCounter_ = (loopCounter_ + 1) % int.MaxValue;
            // Advances seb[1] and seb[2] once per processed frame, for every form type.
            apdat_.resCom_.seb[1].Frame();
            apdat_.resCom_.seb[2].Frame();
            // Select dialog: left and right wrap through the buttons. For example, with two
            // buttons, left from 0 gives (0 - 1 + 2) % 2 = 1. Fire stores the choice and pops.
            // Type 2 also opens the site when button 0 is chosen. Soft label 3 pops without
            // changing result_.
            if (type_ == 1 || type_ == 2)
            {
                // 一般セレクトダイアログ
                if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
                {
                    select_ = (select_ + 1) % selectButtons_.Length;
                }
                else if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
                {
                    select_ = (select_ - 1 + selectButtons_.Length) % selectButtons_.Length;
                }
                else if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
                {
                    result_ = select_;
                    if (type_ == 2)
                    {
                        if (result_ == 0)
                        {
                            Canvas.OpenBrowser(GameDefines.URL_SITE);
                        }
                    }
                    return Pop();
                }
                else if (apdat_.IsPushSoftLabel(3))
                {
                    return Pop();
                }
            }
            else if (type_ == TYPE_TEST)
            {
                // Scrolling list: StatusY is the cursor inside a six-row window (0 to 5) and FormY
                // is the scroll offset. Moving above the top wraps to the last window, with FormY
                // = ListMax - 6 clamped at 0. For example, ListMax 10 gives FormY 4 and StatusY 5.
                // Moving past the bottom wraps to 0,0.
                if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
                {
                    GameForm.StatusY--;
                    if (GameForm.StatusY < 0)
                    {
                        GameForm.StatusY = 0;
                        GameForm.FormY--;
                        if (GameForm.FormY < 0)
                        {
                            GameForm.StatusY = 5;
                            GameForm.FormY = GameForm.ListMax - 5 - 1;
                            if (GameForm.FormY < 0)
                            {
                                GameForm.FormY = 0;
                            }
                        }
                    }
                }
                if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
                {
                    GameForm.StatusY++;
                    if (GameForm.StatusY > 5)
                    {
                        GameForm.StatusY = 5;
                        GameForm.FormY++;
                        if (GameForm.FormY > GameForm.ListMax - 5 - 1)
                        {
                            GameForm.StatusY = 0;
                            GameForm.FormY = 0;
                        }
                    }
                }
                // FormX cycles through 0 to 2 in both directions, and each change resets
                // FormPageNow to 0.
                if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
                {
                    GameForm.FormX++;
                    if (GameForm.FormX > 2)
                    {
                        GameForm.FormX = 0;
                    }
                    GameForm.FormPageNow = 0;
                }
                if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
                {
                    GameForm.FormX--;
                    if (GameForm.FormX < 0)
                    {
                        GameForm.FormX = 2;
                    }
                    GameForm.FormPageNow = 0;
                }
            }
            else if (type_ == TYPE_TEST2)
            {
                // Two pages chosen by FormY. Page 0 has rows 0 to 2, and moving down from row 2
                // goes to page 1, row 0. Page 1 has rows 0 to 3, and moving up from row 0 goes
                // back to page 0, row 2. Rows 1 and 2 of page 0 change SetSeifukuIndex entries
                // with no bounds applied here.
                if (GameForm.FormY == 0)
                {
                    if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
                    {
                        GameForm.StatusY--;
                        if (GameForm.StatusY < 0)
                        {
                            GameForm.StatusY = 0;
                        }
                    }
                    if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
                    {
                        GameForm.StatusY++;
                        if (GameForm.StatusY > 2)
                        {
                            GameForm.StatusY = 0;
                            GameForm.FormY++;
                        }
                    }
                    if (GameForm.StatusY == 1)
                    {
                        if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
                        {
                            GameForm.SetSeifukuIndex[0]++;
                        }
                        if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
                        {
                            GameForm.SetSeifukuIndex[0]--;
                        }
                    }
                    if (GameForm.StatusY == 2)
                    {
                        if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
                        {
                            GameForm.SetSeifukuIndex[1]++;
                        }
                        if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
                        {
                            GameForm.SetSeifukuIndex[1]--;
                        }
                    }
                }
                else if (GameForm.FormY == 1)
                {
                    if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
                    {
                        GameForm.StatusY--;
                        if (GameForm.StatusY < 0)
                        {
                            GameForm.StatusY = 2;
                            GameForm.FormY--;
                        }
                    }
                    if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
                    {
                        GameForm.StatusY++;
                        if (GameForm.StatusY > 3)
                        {
                            GameForm.StatusY = 3;
                        }
                    }
                }
                // Soft key 2 and fire both pop this form. The soft labels are set again every
                // frame.
                if (canvas_.CheckKeyPulse(Canvas.KEY_SOFT2))
                {
                    Pop();
                }
                if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
                {
                    Pop();
                }
                SetSoftLabel("ｿﾌﾄ1", "ｿﾌﾄ2", null, null); //$NON-NLS-1$ //$NON-NLS-2$
                canvas_.UpdateSoftLabel();
            }
            else if (type_ == 3)
            {
                // メニュー処理
                if (dialog_ != null)
                {
                    // The dialog's result is read and dialog_ is cleared before acting, so a -1
                    // answer closes all menu forms exactly once.
                    int i = dialog_.result_;
                    dialog_ = null;
                    if (i == -1)
                    {
                        return apdat_.RemoveAllMenuForms();
                    }
                }
                // A non-null result from FrameMenu holds the item at index 0 and the choice at
                // index 1. Item 0 opens the type 4 submenu next to the selected row. Every other
                // item, including 6, closes all menu forms.
                int[] T_FrameMenu = FrameMenu();

                if (T_FrameMenu != null)
                {
                    int T_MenuItem = T_FrameMenu[0];
                    int T_Choice = T_FrameMenu[1];
                    if (T_MenuItem == 6)
                    {
                        // さいしょから
                    }
                    else if (T_MenuItem == 0)
                    {
                        return Push(new SubForm(4, x_ + 64, y_ + 19 * select_ + 1));
                    }
                    return apdat_.RemoveAllMenuForms();
                }
                // Soft label 7 opens a type 7 form, which runs the save steps.
                if (apdat_.IsPushSoftLabel(7))
                {
                    return Push(new SubForm(7));
                }
            }
            else if (type_ == 4)
            {
                if (dialog_ != null)
                {
                    // A result of 0 from the dialog with id 99 opens the site and keeps the menu.
                    // A result of 0 from any other dialog (the quit confirmation) removes every
                    // form. Any other result just clears dialog_.
                    if (dialog_.result_ == 0)
                    {
                        if (dialog_.dialogId_ == 99)
                        {
                            dialog_ = null;
                            Canvas.OpenBrowser(GameDefines.URL_SITE);
                        }
                        else
                        {
                            return formMan_.RemoveAllForms();
                        }
                    }
                    dialog_ = null;
                }
                // Items 1 to 3 push forms of types 7, 5 and 6. Push's result is not returned, and
                // control reaches the RemoveAllMenuForms return.
                int[] T_FrameMenu = FrameMenu();
                if (T_FrameMenu != null)
                {
                    int T_MenuItem = T_FrameMenu[0];
                    int T_Choice = T_FrameMenu[1];
                    if (T_MenuItem == 1)
                    {
                        Push(new SubForm(7));
                    }
                    else if (T_MenuItem == 2)
                    {
                        Push(new SubForm(5));
                    }
                    else if (T_MenuItem == 3)
                    {
                        Push(new SubForm(6));
                    }
                    else if (T_MenuItem == 4)
                    {
                        // おてつだいのしくみ
                    }
                    else if (T_MenuItem == 5)
                    {
                        // When GameDefines.B_NeedCallSDKQuit is set, quitting goes through
                        // TalkingDataGA and returns true without closing the menus. Otherwise a
                        // yes/no dialog is pushed, and its answer is handled above on a later
                        // frame.
                        if (GameDefines.B_NeedCallSDKQuit)
                        {
                            TalkingDataGA.DoSDKCallQuit();
                            return true;
                        }
                        else
                        {
                            dialog_ = MakeDialog("ゲームを終了します", BUTTONSTR_HAI_IIE, 1); //$NON-NLS-1$
                            return Push(dialog_);
                        }
                    }
                    return apdat_.RemoveAllMenuForms();
                }
                else if (apdat_.IsPushSoftLabel(11))
                {
                    // The extra leading phrase is added only when cfg.APPLI_TYPE is 0. dialogId_
                    // 99 marks this dialog for the site-opening branch.
                    dialog_ = MakeDialog((cfg.APPLI_TYPE == 0 ? LT("ゲームを終了して") : string.Empty) +
                        LT("カイロパークへ接続します"), BUTTONSTR_HAI_IIE); //$NON-NLS-1$
                    dialog_.dialogId_ = 99;
                    return Push(dialog_);
                }
            }
            else if (type_ == TYPE_SAVE_MENU)
            {
                // メニューの裏に表示された画面を描画してください.
                formMan_.DrawAllForms();
                // A "yes" (0) on the confirmation pops the save menu with result_ still holding
                // the row (1 or 2) set when the dialog was opened.
                if (dialog_ != null)
                {
                    if (dialog_.result_ == 0)
                    {
                        return Pop();
                    }
                    dialog_ = null;
                }

                // ポーズ
                if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
                {
                    // StatusY wraps through three rows, 0 to 2, in both directions.
                    GameForm.StatusY--;
                    if (GameForm.StatusY < 0)
                    {
                        GameForm.StatusY = 2;
                    }
                }
                if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
                {
                    GameForm.StatusY++;
                    if (GameForm.StatusY > 2)
                    {
                        GameForm.StatusY = 0;
                    }
                }

                // Soft key 2 cancels the menu with result_ -1.
                if (canvas_.CheckKeyPulse(Canvas.KEY_SOFT2))
                {
                    result_ = -1;
                    return Pop();
                }

                if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
                {
                    // Row 0 returns at once. Rows 1 and 2 store result_ before pushing a
                    // confirmation, so the value survives until the pop above.
                    if (GameForm.StatusY == 0)
                    {
                        result_ = 0;
                        return Pop();
                    }
                    else if (GameForm.StatusY == 1)
                    {
                        result_ = 1;
                        dialog_ = MakeDialog(LT("今のセーブデータに") + "\n" + LT("上書きされます"), BUTTONSTR_HAI_IIE, 1);
                        return Push(dialog_);
                    }
                    else if (GameForm.StatusY == 2)
                    {
                        result_ = 2;
                        dialog_ = MakeDialog(StringUtil.Replace(LT("今のセーブデータは|消えてしまいます"), "|", "\n"), BUTTONSTR_HAI_IIE, 1);
                        return Push(dialog_);
                    }
                }
            }
            else if (type_ == 0)
            {
            }
            else if (type_ == 5)
            {
                // オンライン実績
            }
            else if (type_ == 6)
            {
                // さいしょから
            }
            else if (type_ == 7)
            {
                // セーブ
                if (saveState_ == 0)
                {
                    // Moving to step 1 without saving lets one frame pass first.
                    saveState_ = 1;
                }
                else if (saveState_ == 1)
                {
                    // 描画が終わった後に行う.
                    try
                    {
                        // On success or failure, text_ is set and the step moves to 2. A failed
                        // save appends the exception text instead of propagating the exception.
                        apdat_.SaveGame();
                        text_ = "ゲームセーブ完了"; //$NON-NLS-1$
                    }
                    catch (System.Exception e)
                    {
                        if (cfg.PRINT)
                        {
                            Log.Info(e);
                        }
                        text_ = "セーブに失敗しました" + e;
                    }
                    saveState_ = 2;
                }
                else if (saveState_ == 2 && apdat_.IsPushSoftLabel(3, Canvas.KEY_FIRE))
                {
                    return Pop();
                }
            }
            else if (type_ == 9)
            {
                // メイン
                if (GameForm.MainMode == 5)
                {
                    // When MainMode is 5, BGM 9 starts unless sound[1] reports state 2. In other
                    // modes, the current SoundBGM plays except on the map select screen.
                    if (apdat_.resSound_.sound[1].GetState() != 2)
                    {
                        apdat_.PlayBgm(9);
                    }
                }
                else if (GameForm.ModeForm != MODE_MAP_SELECT)
                {
                    apdat_.PlayBgm(GameForm.SoundBGM);
                }
                // Counts how many arrow keys are held. More than one clears the key buffer, except
                // in ModeForm 16, so two held directions are discarded.
                int T_Count = 0;

                if (canvas_.CheckKeyState(Canvas.KEY_LEFT))
                {
                    T_Count++;
                }
                if (canvas_.CheckKeyState(Canvas.KEY_RIGHT))
                {
                    T_Count++;
                }
                if (canvas_.CheckKeyState(Canvas.KEY_UP))
                {
                    T_Count++;
                }
                if (canvas_.CheckKeyState(Canvas.KEY_DOWN))
                {
                    T_Count++;
                }
                if (T_Count > 1 && GameForm.ModeForm != 16)
                {
                    canvas_.ClearKeyBuffer();
                }

                // Order per frame: the two update steps, the soft key change, soft labels from
                // GameForm, then MainProcess.
                Update1();
                Update2();
                GameForm.SoftKeyChange();
                SetSoftLabel(GameForm.SoftLabelTemp1, GameForm.SoftLabelTemp2, null, null);
                canvas_.UpdateSoftLabel();
                // Debug builds only: holding key state 16 runs MainProcess 20 times per frame, or
                // 400 times with key state 32 also held, and sets ModeFormZenkai to -1.
                int T_DownLoopCount = 1;
                if (cfg.DEBUG)
                {
                    if (canvas_.CheckKeyState(16))
                    {
                        GameForm.ModeFormZenkai = -1;
                        T_DownLoopCount = 20;
                        if (canvas_.CheckKeyState(32))
                        {
                            T_DownLoopCount = 400;
                        }
                    }
                }
                for (int idx = 0; idx < T_DownLoopCount; idx++)
                {
                    MainProcess();
                }
                // A change of ModeForm since the last frame triggers one full redraw of all forms.
                if (ZenkaiForm != GameForm.ModeForm)
                {
                    formMan_.DrawAllForms();
                    ZenkaiForm = GameForm.ModeForm;
                }
                // When both ModeForm and ModeMenu are 0, the soft labels are blanked and the form
                // pops. Pop's result is ignored and true is returned.
                if (GameForm.ModeForm == 0 && GameForm.ModeMenu == 0)
                {
                    GameForm.SoftLabelTemp1 = " "; //$NON-NLS-1$
                    GameForm.SoftLabelTemp2 = " "; //$NON-NLS-1$
                    Pop();
                }
            }
            else if (type_ == 8)
            {
                // Timed form: pops once value1_ counts down to zero or below. A value that starts
                // at 0 or less pops on the first frame.
                value1_--;
                if (value1_ <= 0)
                {
                    return Pop();
                }
            }
            // Any type with nothing to act on this frame keeps the form on the stack.
            return true;
        }
    }
}
