/*
 * Shows a scrollable list of entries read from the lineup.dat archive. Each entry can lead to
 * opening a web page. The static Load reads the window and parts images, one entry per text line
 * and one icon per distinct icon number into shared static arrays; Init calls it only if lineup_
 * is still null. Update handles keys in a select state and a confirmation dialog state and opens
 * the browser. Draw renders the list and registers touch regions. Through GetTouchValue and
 * SetTouchValue, those regions read and write focus_ and scroll_.
 */
using System;
using java.lang;
using bririlin.common.cfg;
using bririlin.unity.io;
using bririlin.unity.surface;
using bririlin.unity.ui;
using bririlin.unity.util;
using main;

namespace form
{
	public class LineupForm : MyFormBase {

		public LineupForm() : base(1)
		{
		}

        /// 状態
        private const int STATE_SELECT  = 0;
        private const int STATE_DIALOG  = 1;

        private const int KEY_SELECT = Canvas.KEY_FIRE;
        private const int KEY_PREV   = Canvas.KEY_UP;
        private const int KEY_NEXT   = Canvas.KEY_DOWN;

        private const int LABEL_OK   = 0;
        private const int LABEL_BACK = 3;

        /// <summary>
        /// 131072 is 1 &lt;&lt; 17 and 262144 is 1 &lt;&lt; 18. Both lie in the upper 16 bits, so
        /// they survive the masking in GetTouchValue and SetTouchValue, and the low bits stay free
        /// for an entry index.
        /// </summary>
        private const int TOUCH_SELECT = 131072;
        private const int TOUCH_SCROLL = 262144;
        private const int TOUCH_FLAG_NOCHECK = TouchOption.FLAG_NOCHECK;

        private const int APPLI_TYPE_IPHONE = 2;
        private const int DRAW_HCENTER = Graphics.HCENTER;

        internal static readonly string[] FILENAMES = { "lineup_window.png", "lineup_parts.png" };
        /// <summary>
        /// The layout widths that source rectangles are written in. DrawImage rescales them by the
        /// real image width over these.
        /// </summary>
        internal static readonly int[] IMAGE_WIDTH = { 320, 512 }; 
        internal static readonly int IMG_WND = 0;
        internal static readonly int IMG_PRT = 1;

        public const int ACTION_NONE     = 0;
        public const int ACTION_SITE     = 1;
        public const int ACTION_DOWNLOAD = 2;
        
        internal static Image[] images_;
        internal static Image[] icons_;

        private int state_;
        /// <summary>
        /// Indexed by state, so it needs a row for each STATE_ constant. Both states show the OK
        /// and BACK labels.
        /// </summary>
        private static readonly int[][] softLabels_ = { new int[] { LABEL_OK, LABEL_BACK }, new int[] { LABEL_OK, LABEL_BACK } };

        private static LineupForm.LineupObj[] lineup_;
        
        internal int focus_ = 0;
        internal int scroll_ = 0;

        internal int animFrame1_ = 0;
        internal int animFrame2_ = 0;
        
        internal bool anyPush_;

        internal static readonly int SHOW_MAX = 3;

        public override string ToString() {
            return "LineupForm:" + state_;
        }

        /// <summary>
        /// Any exception during loading is caught and logged only when Config.PRINT is set. The
        /// archive is closed in every case.
        /// </summary>
        public static void Load() {
            JarInflater file_zip = null;
            try {
            file_zip = new JarInflater(Storage.Read(3, false, "lineup.dat"));
            images_ = new Image[FILENAMES.Length];
            for (int i = 0; i < images_.Length; i++) {
                images_[i] = Image.Load(file_zip.GetData(FILENAMES[i]), Image.Format.Default, Image.Filter.Default);
            }

            // Reads lineup_lite.txt in the trial version and lineup.txt otherwise. The text is
            // trimmed and split on newlines, one entry per line.
            byte[] lineup = file_zip.GetData("lineup"+(Config.TRIAL_VERSION?"_lite":string.Empty)+".txt");
            string[] lines = StringUtil.Split(JString.New(lineup).Trim(), "\n");
            lineup_ = new LineupForm.LineupObj[lines.Length];
            for (int i = 0; i < lines.Length; i++) {
                lineup_[i] = new LineupForm.LineupObj(lines[i]);
            }

            // The icon array is sized to the largest icon number plus one, and each number is
            // loaded once from "<number>.png". Icons 0, 3 and 3 give four slots, loading 0.png and
            // 3.png.
            int maxIcon = 0;
            for (int i = 0; i < lineup_.Length; i++) {
                if (lineup_[i].icon_ >= maxIcon) {
                    maxIcon = lineup_[i].icon_;
                }
            }

            icons_ = new Image[maxIcon + 1];
            for (int i = 0; i < lineup_.Length; i++) {
                LineupObj l = lineup_[i];
                if (icons_[l.icon_] == null) {
                    icons_[l.icon_] = Image.Load(file_zip.GetData(l.icon_+ ".png"), Image.Format.Default, Image.Filter.Default);
                }
            }
            }catch (Exception e) { // なんかエラー出たら
                if(Config.PRINT)Log.Info(e);

			}finally{
				if(file_zip != null)file_zip.Close();
				file_zip = null;
			}
        }

        public override bool Init() {
            base.Init();

            // The trial version starts with the second entry focused.
            focus_ = Config.TRIAL_VERSION ? 1 : 0;
            scroll_ = 0;
            animFrame1_ = 0;
            animFrame2_ = 0;
            anyPush_ = true;
            ChangeState(STATE_SELECT);

            // 読込
            if (lineup_ == null) {
                Load();
            }

            return true;
        }

        public override bool Update() {
            base.Update();
            
            if (GameForm.MainMode == 5) {
                if(apdat_.resSound_.sound[1].GetState() != 2)apdat_.PlayBgm(9);
            }else if (GameForm.ModeForm != 33) {
                apdat_.PlayBgm(GameForm.SoundBGM); /*曲流してる*/
            }
            GameForm.ModeFormZenkai = -1;
            // animFrame1_ cycles 0..19, so animFrame1_ / 10 flips between 0 and 1 every ten frames
            // and picks the sprite frame throughout Render.
            animFrame1_ = (animFrame1_ + 1) % 20;
            animFrame2_ = (animFrame2_ + 1) % int.MaxValue;

            if (state_ == STATE_SELECT) {
                // スクロール
                ScrollControl(lineup_.Length, SHOW_MAX);

                LineupForm.LineupObj obj = lineup_[focus_];
                if (canvas_.CheckKeyPulse(KEY_SELECT) && obj.action_ != ACTION_NONE) {
                    // With APPLI_TYPE_IPHONE, SITE and DOWNLOAD entries open their own url_ at
                    // once, without the dialog.
                    if (Config.APPLI_TYPE == APPLI_TYPE_IPHONE && (obj.action_ == ACTION_SITE || obj.action_ == ACTION_DOWNLOAD)) {
                        Canvas.OpenBrowser(obj.url_);
                    } else {
                        ChangeState(STATE_DIALOG); // 確認へ
                    }
                } else if (apdat_.IsPushSoftLabel(LABEL_BACK)) { // 戻る
                    return Pop();
                }
            } else if (state_ == STATE_DIALOG) {
                // 確認
                if (canvas_.CheckKeyPulse(KEY_SELECT)) {
                    LineupForm.LineupObj obj = lineup_[focus_];
                    if (obj.action_ == ACTION_SITE) {
                        if (Config.APPLI_TYPE == APPLI_TYPE_IPHONE) {
                            Canvas.OpenBrowser(obj.url_);
                        } else {
                            Canvas.OpenBrowser(GameDefines.URL_SITE);
                        }
                        // These returns skip DrawAllForms for that frame.
                        return true;
                    } else if (obj.action_ == ACTION_DOWNLOAD) {
                        if (Config.APPLI_TYPE == APPLI_TYPE_IPHONE) {
                            Canvas.OpenBrowser(obj.url_);
                        } else {
                            Canvas.OpenBrowser("http://phobos.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=" + obj.gameId_ + "&mt=8");
                        }
                        return true;
                    }
                } else if (apdat_.IsPushSoftLabel(LABEL_BACK)) { // 戻る
                    ChangeState(STATE_SELECT);
                }
            }

            // Reached on every path that doesn't return early.
            this.formMan_.DrawAllForms();
            return true;
        }

        public override void Draw(Graphics g) {
            base.Draw(g);
            int fontSize = g.GetFont(null).GetSize();
            float scale = g.GetScale();
            // Renders on a 240 by 240 screen, scaled by 240/320 so the 320-wide layout fits: a
            // scale of 1.0 becomes 0.75. The finally block restores font size and scale even if
            // Render throws.
            g.Screen(240, 240);
            g.Scale((240 * g.GetScale()) / 320.0f);
            try {
            Render(g);
            }finally{
            g.GetFont(null).SetSize(fontSize, true);
            g.Scale(scale);
            g.ClearRenderRect();            
            }
        }

        public void Render(Graphics g) {
            Font font = g.GetFont(null);
            // Shifts every row and control up by 70 layout units.
            int _y = -70;

            // 背景
            DrawImage(g, IMG_WND, 0, 0, 0, 0, 320, 320);

            // タイトル
            font.SetSize(16, true);
            g.SetColor(27, 158, 250);
            g.DrawString("ソラノニュース", 160, 14, DRAW_HCENTER);
            font.SetSize(0, true);

            g.SetColor(255, 255, 255);
            // Draws at most SHOW_MAX rows from scroll_ onward, 73 units apart, and skips rows past
            // the end of the list.
            for (int i = 0, count = scroll_; i < SHOW_MAX; i++, count++) {
                if (count >= lineup_.Length) {
                    continue;
                }

                LineupForm.LineupObj obj = lineup_[count];

                // The focused row uses the highlighted frame (source y 1) and two animated
                // sprites. Other rows use source y 74.
                if (count == focus_) {
                    DrawImage(g, IMG_PRT, 33, 123 + i * 73 + _y, 1, 1, 254, 70);

                    DrawImage(
                        g, 
                        IMG_PRT, 
                        110, 
                        170 + i * 73 + _y,
                         (299 + 21 * (animFrame1_ / 10)), 
                        26, 
                        20, 
                        22);

                    DrawImage(
                        g, 
                        IMG_PRT, 
                        252, 
                        168 + i * 73 + _y, 
                        (280 + 30 * (animFrame1_ / 10)), 
                        1, 
                        29, 
                        24);
                } else {
                    DrawImage(g, IMG_PRT, 33, 123 + i * 73 + _y, 1, 74, 254, 70);
                }

                TouchOption touch = TouchOption.Create().Margin(120,-10,3,3);
                // In the dialog state the rows get the NOCHECK flag.
                if (state_ != STATE_SELECT) touch.Flag(TOUCH_FLAG_NOCHECK);
                // The entry index rides in the low bits of the touch type, so a tap on a row
                // reaches SetTouchValue as TOUCH_SELECT.
                surface.GameView.AddTouch(g, 11, 33, 123 + i * 73 + _y, 254, 70, TOUCH_SELECT | count, touch);

                DrawIcon(g, 42, 123 + i * 73 + 8 + _y, obj.icon_);

                // The text y is computed on a 55 spacing times 1.34: rows 0, 1 and 2 give 73, 147
                // and 221, about one 73-unit row apart.
                TextLayout.Draw(
                        g,
                        obj.explain_,
                        117,
                        (int) ((123 + i * 55 + 12 - 80) * 1.34),
                        156,
                        30,
                        Graphics.GetColorOfRGB(255,255,255),
                        6, 34);
            }
                 
            // スクロール
            TouchOption touch2 = TouchOption.Create(new int[] { lineup_.Length, SHOW_MAX, TOUCH_SELECT });
            if (state_ != STATE_SELECT) touch2.Flag(TOUCH_FLAG_NOCHECK);
            surface.GameView.AddTouch(g, 15, 293, 122 + _y, 8, 218, TOUCH_SCROLL, touch2);

            // Footer text depends on the focused entry's action; ACTION_NONE shows none.
            LineupForm.LineupObj focused = lineup_[focus_];
            g.SetColor(255, 255, 255);
            font.SetSize(14, true);
            if (focused.action_ == ACTION_SITE) {
                g.DrawString("ソラノパークに飛びます", 160, 291, DRAW_HCENTER);
            } else if (focused.action_ == ACTION_DOWNLOAD) {
                g.DrawString("アプリ紹介ページに飛びます", 160, 291, DRAW_HCENTER);
            }

            // 矢印アニメ
            int ax = animFrame1_ / 10;

            DrawImage(
                g, 
                IMG_PRT, 
                13, 
                360 + _y, 
                (341 + 40 * ax), 
                1, 
                38, 
                30);

            DrawImage(
                g, 
                IMG_PRT, 
                272, 
                360 + _y, 
                (420 + 36 * ax), 
                1, 
                35, 
                30);
        
            // 確認
            if (state_ == STATE_DIALOG) {
                // 背景
                DrawScaledImage(g, IMG_PRT, 0, 173 + _y, 320, 128, 258, 2, 20, 128);

                DrawImage(g, IMG_PRT, 96, 263 + _y, 147, 175, 127, 28);
            
                surface.GameView.AddTouch(g, 2, 96, 263 + _y, 127, 28);

                if (!view_.IsTouch()) {
                    // While no touch is active, the button pulses. k = animFrame2_ / 2 % 16 gives
                    // amp 2k and alpha 192 - 12k; at animFrame2_ 10, k is 5, amp 10, alpha 132,
                    // and the copy is drawn 137 by 33 at x 91.
                    int amp = 2 * (animFrame2_ / 2 % 16);
                    int alpha = 192 - 12 * (animFrame2_ / 2 % 16);
                    if (alpha < 0) {
                        alpha = 0;
                    }


                    g.SetRenderMode(1, alpha, (255 - alpha));

                    DrawScaledImage(
                        g, 
                        IMG_PRT, 
                        (96 - amp / 2), 
                        (263 - amp / 4) + _y, 
                        127 + amp, 
                        28 + amp / 2, 
                        147, 
                        175, 
                        127, 
                        28);

                    // Restores the normal render mode so later drawing is not blended.
                    g.SetRenderMode(0, 255, 0);
                }

                font.SetSize(16, true);
                g.SetColor(255, 255, 255);
                if (focused.action_ == ACTION_SITE) {
                    g.DrawString("ソラノパークへ接続します", 160, 142, DRAW_HCENTER);
                } else {
                    g.DrawString("アプリ紹介ページへ接続します", 160, 142, DRAW_HCENTER);
                }
                g.DrawString("サイトへ行く", 160, 199, DRAW_HCENTER);
                
                // The two arrows animate in mirror image: left frames at source x 280 and 312,
                // right at 376 and 344.
                DrawImage(g, IMG_PRT, 8, 264 + _y, 280 + 32 * (animFrame1_ / 10), 49, 31, 32);
                DrawImage(g, IMG_PRT, 280, 264 + _y, 376 - 32 * (animFrame1_ / 10), 49, 31, 32);
            }
        }

        public override bool Resume() {
            base.Resume();
            return true;
        }

        public override bool Finish() {
            base.Finish();
            return true;
        }

        //-------------------

        private void ChangeState(int state) {
            // The soft labels change before state_ is updated.
            int[] labels = softLabels_[state];
            if (labels != null) {
                SetSoftLabel(
                        AppData.softLabels_[labels[0]],
                        AppData.softLabels_[labels[1]],
                        null,
                        null);
            }
            state_ = state;
        }
                
        public override int GetTouchValue(int type, int index) {
            type &= unchecked((int)0xffff0000);
            switch (type)
            {
            case TOUCH_SELECT:
                return focus_;
            case TOUCH_SCROLL:
                return scroll_;
            }
            return base.GetTouchValue(type, index);
        }
        public override void SetTouchValue(int type, int value) {
            type &= unchecked((int)0xffff0000);
            switch (type)
            {
            case TOUCH_SELECT:
                focus_ = value;
                return;
            case TOUCH_SCROLL:
                scroll_ = value;
                return;
            }
            base.SetTouchValue(type, value);
        }

        /// <summary>
        /// Focus wraps around: with five entries, stepping back from 0 gives (0 - 1 + 5) % 5 = 4.
        /// </summary>
        private void ScrollControl(int num, int showMax) {
            if (num <= 0) {
                return;
            }
            if (canvas_.CheckKeyRepeat(KEY_PREV)) {
                focus_ = (focus_ - 1 + num) % num;
            } else if (canvas_.CheckKeyRepeat(KEY_NEXT)) {
                focus_ = (focus_ + 1) % num;
            }
            ScrollUpdate(num, showMax);
        }

        public void ScrollUpdate(int num, int showMax) {
            ScrollUpdate(num,showMax,focus_);
        }
        
        /// <summary>
        /// Moves the window so that value lies in [scroll_, scroll_ + showMax), then pulls it back
        /// so it doesn't run past the list. With 5 entries and showMax 3, value 4 gives scroll_ 2.
        /// With 2 entries and scroll_ 1, the loop lowers scroll_ to 0.
        /// </summary>
        public void ScrollUpdate(int num, int showMax, int value) {
            if (num <= 0) {
                return;
            }
            if (value >= scroll_ + showMax) {
                scroll_ = value - (showMax - 1);
            }
            if (value < scroll_) {
                scroll_ = value;
            }
            while (scroll_ > 0 && num < scroll_ + showMax) {
                scroll_--;
            }
        }

        public static void DrawIcon(Graphics g, int x, int y, int icon) {
            g.DrawImage(icons_[icon], x, y);
        }

        /// <summary>
        /// Destination is in layout units. The source rectangle is scaled by real width over
        /// IMAGE_WIDTH; the +0.1 keeps products such as 65.999 from truncating one pixel short.
        /// </summary>
        public static void DrawImage(Graphics g, int imgId, int dx, int dy, int sx, int sy, int width, int height) {
            double scale = ((double) images_[imgId].GetWidth()) / IMAGE_WIDTH[imgId];
            g.DrawScaledImage(
                images_[imgId],
                dx, dy, width, height,
                (int) (sx * scale + 0.1), (int) (sy * scale + 0.1), (int) (width * scale + 0.1), (int) (height * scale + 0.1)
            );
        }

        public static void DrawScaledImage(Graphics g, int imgId, int dx, int dy, int width, int height, int sx, int sy, int swidth, int sheight) {
            double scale = ((double) images_[imgId].GetWidth()) / IMAGE_WIDTH[imgId];
            g.DrawScaledImage(
                images_[imgId],
                dx, dy, width, height,
                (int) (sx * scale + 0.1), (int) (sy * scale + 0.1), (int) (swidth * scale + 0.1), (int) (sheight * scale + 0.1)
            );
        }

        private static int[] drawVerticalScroll_tmp = new int[2];
        
        /// <summary>
        /// Returns the thumb's y and height in one shared static array, overwritten by every call,
        /// or null when the height is 0 or less. Raising maximum to at least largeChange - 1 and 0
        /// keeps the divisor 1 or more. For y 0, h 218, value 2, maximum 9 and largeChange 3, the
        /// thumb is at 43 with height 65.
        /// </summary>
        public static int[] DrawVerticalScroll(Graphics g, int x, int y, int w, int h, int value, int maximum, int largeChange, bool touch) {
            if (maximum < largeChange - 1) {
                maximum = largeChange - 1;
            }

            if (maximum < 0) {
                maximum = 0;
            }

            int vy = y + value * h / (maximum + 1);
            int ch = largeChange * h / (maximum + 1);
            if (vy + ch > y + h) {
                ch = y + h - vy;
            }
            if (ch <= 0) {
                return null;
            }

            // In the touched style, the cap and body sprites are read 46 rows lower.
            int c = touch ? 46 : 0;

            DrawImage(g, IMG_PRT, x - 2, vy, 1, 145 + c, 12, 2);

            DrawScaledImage(g, IMG_PRT, x - 2, vy + 1, 12, ch - 2, 1, 146 + c, 12, 43);

            DrawImage(g, IMG_PRT, x - 2, vy + ch - 2, 1, 188 + c, 12, 2);

            drawVerticalScroll_tmp[0] = vy;
            drawVerticalScroll_tmp[1] = ch;
            return drawVerticalScroll_tmp;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        private class LineupObj {

            public int icon_;

            public int action_;

            public int gameId_;

            public  string explain_;
            
            public string url_;
            /// <summary>
            /// Parses one tab-separated line: icon, action and gameId as integers, then optional
            /// text and url, with "&lt;pid&gt;" replaced by Config.PID. Fewer than three fields
            /// throw, which Load's catch absorbs.
            /// </summary>
            public LineupObj(string src) {
                string[] items = StringUtil.Split(src, "\t");
                icon_ = JInteger.ParseInt(items [0]);
                action_ = JInteger.ParseInt(items [1]);
                gameId_ = JInteger.ParseInt(items [2]);
                explain_ = 3 < items.Length ? items [3] : string.Empty;
                url_ = 4 < items.Length ? StringUtil.Replace(items [4], "<pid>", JString.ValueOf(Config.PID)) : string.Empty;
            }
        }
    }
}
