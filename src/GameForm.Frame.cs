/*
 * Runs the game form's per-tick update and its drawing. Update picks how many logical frames to
 * run this tick, calls _update once for each, then saves if a save was flagged. Each _update
 * consumes any closed dialog, plays the BGM, advances frame_, runs MainProcess and refreshes the
 * soft keys, and pushes SubForm 9 whenever ModeForm or ModeMenu is nonzero. Draw keeps scale_
 * inside its allowed range before drawing, and ResetOffscreenImage rebuilds the offscreen buffer
 * at the current game size.
 */
using main;
using bririlin.unity.ui;
namespace form
{
    public partial class GameForm : MyFormBase
    {
        public override bool Update()
        {
            base.Update();
            if (bririlin.common.cfg.Config.TRIAL_VERSION)
            {
                if (apdat_.sysSave_.ints[12] != 1)
                {
                    apdat_.sysSave_.ints[12] = 1;
                }
            }
            // 高速化ON/OFF
            int frameCount = 1;
            // The doubled rate applies only while both ModeForm and ModeMenu are 0 and save flag
            // ints[1] is 1.
            if (GameForm.ModeForm == 0 && ModeMenu == 0)
            {
                if (apdat_.save_.ints[1] == 1)
                {
                    frameCount = 2;
                }
            }
            if (bririlin.common.cfg.Config.DEBUG)
            {
                if (canvas_.CheckKeyState(16))
                {
                    GameForm.ModeFormZenkai = -1;
                    frameCount = 60;
                    // Holding key 16 alone gives 60 frames per tick, and holding key 32 as well
                    // gives 400.
                    if (canvas_.CheckKeyState(32))
                    {
                        frameCount = 400;
                    }
                }
            }
            // The flag is read and cleared before the loop, so one skip request affects only this
            // tick and forces a single frame, overriding the doubled or debug counts.
            bool touchSkip = touchSkip_;
            // skip
            touchSkip_ = false;
            if (touchSkip)
            {
                frameCount = 1;
            }
            for (int fi = 0; fi < frameCount; fi++)
            {
                _update(fi);
            }
            // Runs after every frame of this tick, so at most one save happens per Update and it
            // holds the final state.
            if (autoSave_)
            {
                apdat_.SaveGame(true);
                autoSave_ = false;
            }
            return true;
        }
        private bool _update(int frameIndex)
        {
            // ゲームの高さ・幅（対象dpi接続によって可変）
            VIEW_W = view_.GetGameWidth();
            VIEW_H = view_.GetGameHeight();
            // A closed dialog's result is read once and dialog_ is cleared, so the message is
            // pushed only once. Result 0 gives the first message and any other value gives the
            // second. The rest of this frame is then skipped.
            if (dialog_ != null)
            {
                int result = dialog_.result_;
                dialog_ = null;
                if (result == 0)
                {
                    return Push(SubForm.MakeDialog("『はい』が選ばれました"));
                }
                else
                {
                    return Push(SubForm.MakeDialog("『いいえ』が選ばれました"));
                }
            }
            apdat_.PlayBgm(SoundBGM);
            // Wraps to 0 without overflowing: from int.MaxValue - 1, adding 1 gives int.MaxValue,
            // and int.MaxValue % int.MaxValue is 0.
            frame_ = (frame_ + 1) % int.MaxValue;

            try
            {
                // ゲームのメイン処理
                MainProcess(frameIndex);
            }
            catch (System.Exception ex)
            {
                // The exception is logged with errorFunc_ and not rethrown, so the soft-key update
                // below still runs this frame.
                bririlin.unity.util.Log.Info("GameForm_update \n" + errorFunc_+ " " + ex.ToString(), null);
            }
            

            // ソフトキー変更
            SoftKeyChange();
            SetSoftLabel(SoftLabelTemp1, SoftLabelTemp2, null, null);
            canvas_.UpdateSoftLabel();
            if (ModeForm != 0 || ModeMenu != 0)
            {
                SoftLabelTemp1 = " ";
                SoftLabelTemp2 = " ";
                return Push(new SubForm(9));
            }
            
            return true;
        }
        public override void Draw(Graphics g)
        {
            base.Draw(g);
            // ゲームの高さ・幅（対象dpi接続によって可変）
            VIEW_W = view_.GetGameWidth();
            VIEW_H = view_.GetGameHeight();

            // The upper bound is raised by PINCH_SACLE_PADDING, so scale_ may sit that far above
            // GetScaleMax(). SetScale is called only when clamping changes the value.
            int newScale = AppData.Clamp(scale_, GetScaleMin(), GetScaleMax() + PINCH_SACLE_PADDING);
            if (newScale != scale_)
            {
                SetScale(newScale);
            }
            _draw(g);

            // debugの情報
            if (bririlin.common.cfg.Config.DEBUG_CMD)
            {
                if (DM_On[0] == 1)
                {
                    g.SetColor(30, 30, 255);
                    g.DrawString(FormManager.GetInstance().GetFps(), 5, 25);
                }
                if (DM_On[1] == 1)
                {
                    g.SetColor(30, 30, 255);
                    g.DrawString((java.lang.JRuntime.GetRuntime().FreeMemory() / 1024) + "/" + (java.lang.JRuntime.GetRuntime().TotalMemory() / 1024), 5, 15 + 24);
                }
            }
        }
        public void ResetOffscreenImage()
        {
            if (offGameScreen_ != null)
            {
                offGameScreen_.Dispose();
            }
            // The previous buffer is disposed first. DrawField then fills the new buffer at the
            // current game size.
            offGameScreen_ = new Offscreen(GetGameWidth(), GetGameHeight());
            DrawField();
        }
        public void _drawOrigin(Graphics g)
        {
            g.SetColor(255, 255, 255);
            g.FillRect(0, 0, 12, 1);
            g.DrawString("0", 16, 0);
            g.FillRect(0, 240, 12, 1);
            g.DrawString("240", 16, 240);
            g.FillRect(0, view_.GetGameHeight() - 1, 12, 1);
            g.DrawString("view_.getGameHeight()-1", 16, view_.GetGameHeight(), Graphics.BASELINE);
            g.FillRect(view_.GetGameWidth() - 12, GetGameHeight() - 1, 12, 1);
            g.DrawString("getGameHeight()-1", view_.GetGameWidth(), GetGameHeight(), Graphics.BASELINE | Graphics.LEFT);

            // scale
            g.SetColor(0, 0, 255);
            g.DrawString(scale_ + "%", view_.GetGameWidth(), 36, Graphics.LEFT);
            
            g.SetColor(0, 0, 255);
            g.DrawString("ｵﾌｽｸ " + imgOff.GetWidth() + "," + imgOff.GetHeight(), view_.GetGameWidth(), 51, Graphics.LEFT);
            g.DrawString("getGameWidth() " + GetGameWidth() + "," + GetGameHeight(), view_.GetGameWidth(), 81, Graphics.LEFT);
            g.DrawString("VIEW_W, VIEW_H " + VIEW_W + "," + VIEW_H, view_.GetGameWidth(), 96, Graphics.LEFT);
        }
    }
}
