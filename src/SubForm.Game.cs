/*
 * Drives GameForm's menus from keys. All state lives in GameForm statics: ModeMenu, ModeForm,
 * StatusX/StatusY, FormX/FormY and FormPageNow. Update1 handles the in-game menu and the building
 * list, and Update2 handles the system menu and the screens it opens (help 7, settings 9, ranking
 * 91), plus map selection (33) on the title screen. The _draw1_* methods draw one panel each, only
 * when ModeForm matches. They register rows as touch areas 131072 | index, which SetTouchValue
 * maps back to StatusY.
 */
using bririlin.unity.surface;
using bririlin.unity.ui;
using main;
using surface;

namespace form
{
    public partial class SubForm : MyFormBase
    {
        // 設定変更の画面
        internal const int MODE_SETTING = 9;
        // 校地選択の画面
        internal const int MODE_MAP_SELECT = 33;
        // ハイスコアの画面
        internal const int MODE_RANKING = 91;

        private static readonly string[] SETTINGS = { "BGM音量", "効果音量", "倍速", "なめらか表示" };

        /// <summary>
        /// メインの処理: 時間を進める.
        /// </summary>
        public void MainProcess()
        {
            GameForm.FormTime++;
            GameForm.KeyAnimeT++;
        }

        /// <summary>
        /// ゲームのメニュー (ModeMenu 1) と建築の一覧 (ModeForm 1) の操作.
        /// </summary>
        public void Update1()
        {
            if (GameForm.ModeForm == 0 && GameForm.ModeMenu == 1)
            {
                if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
                {
                    // Adding 5 modulo 6 moves up by one with wrap-around over the six entries.
                    // Only entries 0 and 5 act on fire here.
                    GameForm.MenuSubY = (GameForm.MenuSubY + 5) % 6;
                }
                if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
                {
                    GameForm.MenuSubY = (GameForm.MenuSubY + 1) % 6;
                }
                if (canvas_.CheckKeyPulse(Canvas.KEY_SOFT2))
                {
                    GameForm.ModeMenu = 0;
                }
                else if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE))
                {
                    if (GameForm.MenuSubY == 0)
                    {
                        GameForm.ModeForm = 1;
                        GameForm.MenuTime[1] = 0;
                        // Opening the list starts on the first tab, at the tab row.
                        ChangeTab(0);
                    }
                    else if (GameForm.MenuSubY == 5)
                    {
                        GameForm.ModeForm = 6;
                        GameForm.StatusY = 0;
                        // Clears buffered key input before the system menu (ModeForm 6) starts
                        // reading keys.
                        canvas_.ClearKeyBuffer();
                    }
                }
            }
            else if (GameForm.ModeForm == 1)
            {
                // Soft key 2 closes the list from either the tab row or the item rows.
                if (canvas_.CheckKeyPulse(Canvas.KEY_SOFT2))
                {
                    GameForm.ModeForm = 0;
                }
                else if (GameForm.FormY == 0)
                {
                    if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
                    {
                        // Adding 2 modulo 3 moves one tab left with wrap-around.
                        ChangeTab((GameForm.FormX + 2) % 3);
                    }
                    if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT))
                    {
                        ChangeTab((GameForm.FormX + 1) % 3);
                    }
                    // The item rows can be entered only when the tab has items.
                    if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN) && GameForm.ListMax > 0)
                    {
                        GameForm.FormY = 1;
                    }
                }
                else
                {
                    UpdateKentikuList();
                }
            }
        }

        // 建築の一覧のタブ (0:環境 1:施設 2:特殊)
        private void ChangeTab(int tab)
        {
            // Switching tab resets the row, page and cursor, so no stale index survives.
            GameForm.FormX = tab;
            GameForm.FormY = 0;
            GameForm.FormPageNow = 0;
            GameForm.StatusX = 0;
            GameForm.StatusY = 0;
        }

        // 一覧の項目: 1ページ 2列×3行、下へ行がずれていく
        private void UpdateKentikuList()
        {
            // Either left or right flips between the two columns.
            if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT | Canvas.KEY_RIGHT))
            {
                GameForm.StatusX = 1 - GameForm.StatusX;
            }
            if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
            {
                // Moving up goes to the previous row, then scrolls the page back, and at the top
                // returns to the tab row.
                if (GameForm.StatusY > 0)
                {
                    GameForm.StatusY--;
                }
                else if (GameForm.FormPageNow > 0)
                {
                    GameForm.FormPageNow--;
                }
                else
                {
                    GameForm.FormY = 0;
                }
            }
            if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
            {
                // Moving down goes through rows 0..2, then scrolls, and stops at FormPageMax.
                if (GameForm.StatusY < 2)
                {
                    GameForm.StatusY++;
                }
                else if (GameForm.FormPageNow < GameForm.FormPageMax)
                {
                    GameForm.FormPageNow++;
                }
            }
            // Each page scrolls by one row of two items, so page 1, row 2, column 0 is item 6.
            int index = GameForm.FormPageNow * 2 + GameForm.StatusY * 2 + GameForm.StatusX;
            // The index check skips empty slots in the last row.
            if (canvas_.CheckKeyPulse(Canvas.KEY_FIRE) && index < GameForm.ListMax)
            {
                // Picking an item enters build mode at step 0 for that building and closes both
                // the menu and the list.
                GameForm.PointerIndex = GameForm.KentikuPoint[GameForm.List[index]];
                GameForm.PointerMode = 1;
                GameForm.KentikuStep = 0;
                GameForm.ModeForm = 0;
                GameForm.ModeMenu = 0;
            }
        }

        /// <summary>
        /// システムのメニューとその先 (遊び方、設定変更、ハイスコア)、タイトルの校地選択の操作.
        /// </summary>
        public void Update2()
        {
            // The dialog counts as finished once it is no longer the top form. result_ 0 (the
            // first button) removes all forms.
            if (dialog_ != null && dialog_ != formMan_.GetTopForm())
            {
                bool end = dialog_.result_ == 0;
                dialog_ = null;
                if (end)
                {
                    formMan_.RemoveAllForms();
                    return;
                }
            }
            // Both keys are read once, so each branch below sees the same press.
            bool back = canvas_.CheckKeyPulse(Canvas.KEY_SOFT2);
            bool fire = canvas_.CheckKeyPulse(Canvas.KEY_FIRE);
            if (GameForm.ModeForm == 6)
            {
                MoveStatusY(5);
                if (back)
                {
                    GameForm.ModeForm = 0;
                }
                else if (fire && GameForm.StatusY == 0)
                {
                    // Pushes the saving screen (type 7).
                    Push(new SubForm(7));
                }
                else if (fire && GameForm.StatusY == 1)
                {
                    GameForm.ModeForm = MODE_SETTING;
                    GameForm.StatusY = 0;
                }
                else if (fire && GameForm.StatusY == 2)
                {
                    GameForm.ModeForm = 7;
                    GameForm.HelpX = 0;
                }
                else if (fire && GameForm.StatusY == 3)
                {
                    GameForm.ModeForm = MODE_RANKING;
                }
                else if (fire && GameForm.StatusY == 4)
                {
                    dialog_ = MakeDialog("ゲームを終了します", BUTTONSTR_HAI_IIE, 1);
                    Push(dialog_);
                }
            }
            else if (GameForm.ModeForm == 7)
            {
                if (canvas_.CheckKeyRepeat(Canvas.KEY_LEFT))
                {
                    // Help has 32 pages. Left wraps backward, and right or fire moves forward.
                    GameForm.HelpX = (GameForm.HelpX + 31) % 32;
                }
                if (canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT) || fire)
                {
                    GameForm.HelpX = (GameForm.HelpX + 1) % 32;
                }
                if (back)
                {
                    GameForm.ModeForm = 6;
                    // Going back returns to the system menu with the cursor on the entry that
                    // opened this screen. The same holds for settings (1) and ranking (3).
                    GameForm.StatusY = 2;
                }
            }
            else if (GameForm.ModeForm == MODE_SETTING)
            {
                MoveStatusY(SETTINGS.Length);
                // Left gives −1, right or fire gives +1, and left wins if both are pressed.
                int d = canvas_.CheckKeyRepeat(Canvas.KEY_LEFT) ? -1 : canvas_.CheckKeyRepeat(Canvas.KEY_RIGHT) || fire ? 1 : 0;
                if (d != 0)
                {
                    ChangeSetting(GameForm.StatusY, d);
                }
                if (back)
                {
                    // System settings are saved once, on leaving, not on each change.
                    apdat_.SaveSystem();
                    GameForm.ModeForm = 6;
                    GameForm.StatusY = 1;
                }
            }
            else if (GameForm.ModeForm == MODE_RANKING)
            {
                if (back || fire)
                {
                    // When MainMode is 5, ranking returns to ModeForm 0 with row 1 selected, not
                    // to the system menu.
                    GameForm.ModeForm = GameForm.MainMode == 5 ? 0 : 6;
                    GameForm.StatusY = GameForm.MainMode == 5 ? 1 : 3;
                }
            }
            else if (GameForm.ModeForm == MODE_MAP_SELECT)
            {
                MoveStatusY(GameForm.ListMax);
                if (back)
                {
                    GameForm.ModeForm = 0;
                    GameForm.StatusY = 0;
                }
                else if (fire)
                {
                    // The chosen map is set first. The game is then created with the title form's
                    // name, the school is started, and only then does the game form become
                    // current.
                    GameForm.MapFieldIndex = GameForm.List[GameForm.StatusY];
                    apdat_.NewGame(apdat_.frmTitle_.newGameName_);
                    GameForm.StartNewSchool();
                    formMan_.ChangeCurrentForm(apdat_.frmGame_, false);
                }
            }
        }

        /// <summary>
        /// Moves StatusY up or down with wrap-around: with max 5, up from 0 gives 4. max must be
        /// positive because it is the modulus.
        /// </summary>
        private void MoveStatusY(int max)
        {
            if (canvas_.CheckKeyRepeat(Canvas.KEY_UP))
            {
                GameForm.StatusY = (GameForm.StatusY + max - 1) % max;
            }
            if (canvas_.CheckKeyRepeat(Canvas.KEY_DOWN))
            {
                GameForm.StatusY = (GameForm.StatusY + 1) % max;
            }
        }

        // 設定: 0 BGM音量 1 効果音量 (0-5) 2 倍速 3 なめらか表示
        private void ChangeSetting(int item, int d)
        {
            if (item <= 1)
            {
                // Volume levels run 0..5 in sysSave_.ints[2] (BGM) and [3] (sound effects).
                int v = AppData.Clamp(apdat_.sysSave_.ints[2 + item] + d, 0, 5);
                apdat_.sysSave_.ints[2 + item] = v;
                // Levels map to 0..255 by steps of 51 (level 3 gives 153), and level 0 also mutes.
                SoundPlayer.GetInstance().SetVolume(item, v * 51);
                SoundPlayer.GetInstance().SetMute(item, v == 0);
            }
            else
            {
                // Items 2 and 3 toggle save_.ints[1] and [3] between 0 and 1. d is ignored, so
                // left and right both flip the setting.
                int i = item == 2 ? 1 : 3;
                apdat_.save_.ints[i] = 1 - apdat_.save_.ints[i];
            }
        }

        private string SettingText(int item)
        {
            if (item <= 1)
            {
                return "" + apdat_.sysSave_.ints[2 + item];
            }
            // Only the value 1 shows ON.
            return apdat_.save_.ints[item == 2 ? 1 : 3] == 1 ? "ON" : "OFF";
        }

        /// <summary>
        /// タイトルの校地選択 (ModeForm 33).
        /// </summary>
        public void _draw1_1(Graphics g)
        {
            if (GameForm.ModeForm != MODE_MAP_SELECT)
            {
                return;
            }
            GameForm.DrawWindow(g, 200, 180, 0, "校地を選んでください");
            GameForm.DrawBox(g, 26, 50, 213, 205);
            for (int i = 0; i < GameForm.ListMax; i++)
            {
                int f = GameForm.List[i];
                // Rows are 36 px apart. Each row's touch area carries 131072 | i, so touching row
                // i sets StatusY to i.
                int y = 56 + 36 * i;
                if (GameForm.StatusY == i)
                {
                    g.SetColor(159, 189, 255);
                    g.FillRect(30, y - 2, 180, 34);
                }
                g.SetColor(30, 30, 30);
                g.DrawString(GameForm.MapFieldName[f], 36, y);
                g.SetColor(90, 90, 90);
                g.DrawString(LF("10,,"), GameForm.MapFieldMemo[f], 36, y + 16);
                GameView.AddTouch(g, 11, 30, y - 2, 180, 34, 131072 | i);
            }
        }

        /// <summary>
        /// ハイスコア (ModeForm 91).
        /// </summary>
        public void _draw1_2(Graphics g)
        {
            if (GameForm.ModeForm != MODE_RANKING)
            {
                return;
            }
            GameForm.DrawWindow(g, 200, 150, 0, "ハイスコア");
            GameForm.DrawBox(g, 26, 66, 213, 190);
            string[] caption = { "最高資金", "ｸﾘｱﾎﾟｲﾝﾄ" };
            for (int i = 0; i < 2; i++)
            {
                g.SetColor(60, 100, 200);
                g.DrawString(caption[i], 36, 76 + 54 * i);
                g.SetColor(30, 30, 30);
                // The top record is formatted as money and the second as a plain number, both
                // right-aligned at x 204.
                g.DrawString(i == 0 ? YEN(GameForm.KirokuSuzi[i]) : "" + GameForm.KirokuSuzi[i], 204, 94 + 54 * i, Graphics.RIGHT);
                g.DrawString(GameForm.KirokuName[i], 36, 94 + 54 * i);
            }
            GameView.AddTouch(2);
        }

        /// <summary>
        /// 設定変更.
        /// </summary>
        public void _draw1_3(Graphics g)
        {
            if (GameForm.ModeForm != MODE_SETTING)
            {
                return;
            }
            GameForm.DrawWindow(g, 200, 130, 0, "設定変更");
            GameForm.DrawBox(g, 26, 76, 213, 175);
            for (int i = 0; i < SETTINGS.Length; i++)
            {
                int y = 82 + 22 * i;
                if (GameForm.StatusY == i)
                {
                    g.SetColor(159, 189, 255);
                    g.FillRect(30, y - 2, 180, 18);
                }
                g.SetColor(30, 30, 30);
                g.DrawString(SETTINGS[i], 36, y);
                // The value is right-aligned at x 204.
                g.DrawString("◀ " + SettingText(i) + " ▶", 204, y, Graphics.RIGHT);
                GameView.AddTouch(g, 11, 30, y - 2, 180, 18, 131072 | i);
            }
        }

        public void _draw2(Graphics g)
        {
        }

        public void _draw2_1(Graphics g)
        {
        }

        public void _draw2_2(Graphics g)
        {
        }

        public void _draw2_3(Graphics g)
        {
        }

        public void _draw3(Graphics g)
        {
        }
    }
}
