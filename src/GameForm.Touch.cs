/*
 * Turns touch events on the game view into camera and pointer state on the map. A touch start
 * records the down point and resets the gesture state. In ModeForm 0 it also moves the pointer to
 * the touch, then selects a human or starts a build drag. Drags pan the camera and keep the last
 * five deltas, newest first. A tap is any touch with fewer than five recorded deltas and no camera
 * drag; it fires KEY_FIRE or moves the pointer. Touch end turns the last deltas into a fling
 * speed. Pinch changes the scale. GetTouchValue and SetTouchValue expose select_ to touch regions
 * tagged 1 << 17.
 */
namespace form
{

	using JMath = java.lang.JMath;
	using Vector3D = bririlin.unity.m3d4.util3d.Vector3D;
	using AppData = main.AppData;
	using TouchComponent = bririlin.unity.surface.TouchComponent;
	using TouchEvent = bririlin.unity.surface.TouchEvent;
	using Canvas = bririlin.unity.ui.Canvas;
	using FastVector = bririlin.unity.util.FastVector;
	using Log = bririlin.unity.util.Log;

	/// <summary>
	/// ゲームフォームシーン.
	/// </summary>
	public partial class GameForm : MyFormBase
	{
        /// <summary>
        /// One call per event, switched on type. The fields set at TYPE_START (TDragStart,
        /// touchDragCamera_, touchBuildDrag_, buildLock_, touchCameraPoint_) carry across the later
        /// DRAG, CLICK and END events of the same gesture, so START must run first.
        /// </summary>
        public void OnTouchCamera(int type, int v, TouchEvent e) {
            TouchComponent component = e.component;
            // キャンバスの座標を絶対座標に変換
            int x = GameForm.CameraX + (e.x * 100) / scale_;
            int y = GameForm.CameraY + (e.y * 100) / scale_;
            // The deltas are scaled like the position but not offset by the camera, because they
            // are relative movements.
            float dx = e.dx * 100 / scale_;
            float dy = e.dy * 100 / scale_;
            switch (type) {
                case TouchEvent.TYPE_START: // タッチ開始
                {
                    // The raw canvas down point is kept, not the map point.
                    TDownX = e.x;
                    TDownY = e.y;

                    TDragOn = 0;
                    TDragStart = 0;
                    // Clears the delta history and fling speed, so a new touch never inherits the
                    // previous gesture's momentum.
                    touchCameraPoint_.RemoveAllElements();
                    touchCameraSpeed_.Set(0.0f, 0.0f, 0.0f);
                    touchDragCamera_ = true;
                    touchBuildDrag_ = false;

                    // buildLock_ holds back drag handling until the finger moves 4 units or more
                    // from this point in either axis.
                    buildDownX_ = e.x;
                    buildDownY_ = e.y;
                    isBuildTrack_ = false;
                    buildLock_ = true;
                    touchBuildDragFrame_ = 0;

                    if (ModeForm == 0) {
                        // A touch in PointerMode 2 drops back to mode 0, so it takes the mode-0
                        // branch just below.
                        if (PointerMode == 2) {
                            PointerMode = 0;
                        }
                        
                        if (PointerMode == 0) {
                            PointerX = x;
                            PointerY = y;
                            // Clamps the pointer to the map's bounds, as the drag and tap branches
                            // also do. With MapMaxX and MapMaxY both 10, x stays within -210..268
                            // and y within 0..267.
                            if (PointerX < -((MapMaxY - 2) * 30 - 30)) {
                                PointerX = -((MapMaxY - 2) * 30 - 30);
                            }
                            if (PointerX > (MapMaxX - 2) * 30 + 30 - 2) {
                                PointerX = (MapMaxX - 2) * 30 + 30 - 2;
                            }
                            if (PointerY > (30 * (MapMaxX - 1 + MapMaxY - 1)) / 2 - 3) {
                                PointerY = 30 * (MapMaxX - 1 + MapMaxY - 1) / 2 - 3;
                            }
                            if (PointerY < 0) {
                                PointerY = 0;
                            }

                            PointerTime = 40;
                            
                            int p = -1;
                            // Each human's hit box is 16 wide and 29 tall, starting at ObjecY
                            // minus ObjecTakasa. The loop keeps overwriting p, so when boxes
                            // overlap, the highest index wins.
                            for (int i = 0; i < GameForm.HumanMax; i++) {
                                if (GameForm.HumanEnabled[i] > 0 && ObjecVisible[GameForm.HumanObjec[i]] == 1 && PointerX >= ObjecX[GameForm.HumanObjec[i]] && PointerX <= ObjecX[GameForm.HumanObjec[i]] + 16 && PointerY >= ObjecY[GameForm.HumanObjec[i]] - ObjecTakasa[GameForm.HumanObjec[i]] && PointerY <= ObjecY[GameForm.HumanObjec[i]] - ObjecTakasa[GameForm.HumanObjec[i]] + 29) {
                                    p = i;
                                }
                            }
                            if (p >= 0) {
                                // 人間にアタリしてたら人間追従モード!
                                PointerHuman = p;
                                PointerBill = -1;
                                // The effect is placed in screen coordinates (map position minus
                                // camera), and its arg_ carries the selected human index in slot
                                // 2.
                                surface.TouchEffect effect = view_.AddEffect(2, -CameraX + ObjecX[GameForm.HumanObjec[GameForm.PointerHuman]], -CameraY + ObjecY[GameForm.HumanObjec[GameForm.PointerHuman]] - ObjecTakasa[GameForm.HumanObjec[GameForm.PointerHuman]], -1, null);
                                effect.arg_ = new int[] {
                                        0,
                                        0,
                                        GameForm.PointerHuman
                                    };
                            } else {
                                PointerHuman = -1;
                            }
                        } else if (GameForm.PointerMode == 1) {
                            touchBuildDrag_ = false;

                            // A hit on a cell turns this gesture into a build drag, so later drags
                            // move the pointer directly instead of panning the camera.
                            if (CheckTouchCell(PointX, PointY, x, y)) {
                                // マスが何かにはいってる
                                touchBuildDrag_ = true;
                                touchDragCamera_ = false;

                                // For these PointerIndex values, with KentikuStep 0, the fire
                                // happens on touch-down. TRoadSkip then suppresses the fire on tap
                                // until TYPE_END clears it.
                                if (PointerIndex == 1 || (PointerIndex >= 51 && PointerIndex <= 60)) {
                                    if (KentikuStep == 0) {
                                        TRoadSkip = 1;
                                        canvas_.KeyClick(Canvas.KEY_FIRE);
                                    }
                                }
                            } //end of touch hit bill
                        } //end of create other parts

                    } //end of if (ModeForm == 0)
                }
                break;
                case TouchEvent.TYPE_DRAG: // ドラッグ
                    // Two or more touches are left to the pinch handling.
                    if (UnityEngine.Input.touchCount >= 2)
                        break;
                    // Once movement exceeds the 4-unit lock, buildLock_ stays false until the next
                    // touch start.
                    if (buildLock_ && JMath.Abs(buildDownX_ - e.x) < 4 && JMath.Abs(buildDownY_ - e.y) < 4)
                        break;
                    buildLock_ = false;

                    if (touchDragCamera_) {
                        // Flags a single delta longer than 25 map units (squared length over 625).
                        if (dx * dx + dy * dy > 25*25) {
                            touchSkip_ = true;
                        }

                        // Marks the gesture as a camera drag, so TYPE_CLICK won't treat it as a
                        // tap and TYPE_END may fling.
                        TDragStart = 1;
                        // 強制的にポインタを移動する処理

                        if (TDragStart == 1) {
                            if ((ModeMenu == 0) && (ModeForm == 0)) {
                                if (dx != 0.0f || dy != 0.0f) {
                                    TDragOn = 1;

                                    // Re-centres the pointer on the view before applying the
                                    // delta, so panning always starts from the camera centre.
                                    if (CameraX != (PointerX - GameWidth / 2)) {
                                        PointerX = CameraX + GameWidth / 2;
                                    }
                                    if (CameraY != (PointerY - GameHeight / 2)) {
                                        PointerY = CameraY + GameHeight / 2;
                                    }

                                    // Subtracting the delta moves the view opposite to the finger,
                                    // so the map follows the finger.
                                    PointerX -= (int) dx;
                                    PointerY -= (int) dy;

                                    if (PointerX < -((MapMaxY - 2) * 30 - 30)) {
                                        PointerX = -((MapMaxY - 2) * 30 - 30);
                                    }
                                    if (PointerX > (MapMaxX - 2) * 30 + 30 - 2) {
                                        PointerX = (MapMaxX - 2) * 30 + 30 - 2;
                                    }
                                    if (PointerY > (30 * (MapMaxX - 1 + MapMaxY - 1)) / 2 - 3) {
                                        PointerY = 30 * (MapMaxX - 1 + MapMaxY - 1) / 2 - 3;
                                    }
                                    if (PointerY < 0) {
                                        PointerY = 0;
                                    }
                                    CameraControl();
                                    PointerTime = 0;
                                }
                            }
                        }
                    } //end touchDragCamera_
                    
                    // In a build drag the pointer follows the finger's absolute map position.
                    if (touchBuildDrag_) {
                        PointerX = x;
                        PointerY = y;
                    }

                    // Keeps at most five deltas, newest at index 0. When the list is full, the
                    // oldest array is reused with new values and moved to the front.
                    int[] point = null;
                    if (touchCameraPoint_.Size() < 5) {
                        point = new int[] {
                        (int)dx,
                        (int)dy
                    };} else {
                        point = (int[])touchCameraPoint_.LastElement();
                        point[0] = (int)dx;
                        point[1] = (int)dy;
                        touchCameraPoint_.RemoveElementAt(touchCameraPoint_.Size() - 1);
                    }
                    touchCameraPoint_.InsertElementAt(point, 0);
                    break;
                
                case TouchEvent.TYPE_CLICK: // タッチ終了
                Log.Info("TYPE_CLICK "+x+","+y+" "+touchCameraPoint_.Size()+" dx="+dx+","+dy);
                // Fewer than five deltas and no camera drag count as a tap. A build drag never
                // sets TDragStart, so a short build drag also ends here.
                if (touchCameraPoint_.Size() < 5 && TDragStart == 0) {
                    // まだ5個以下
                    if (touchBuildDrag_ || PointerMode == 0) {
                        if (TRoadSkip == 0) {
                            canvas_.KeyClick(Canvas.KEY_FIRE);
                        }
                    } else if (PointerMode == 1) {

                        // Sets up the Hosoku fields from the current pointer (start) to the tapped
                        // map point (goal).
                        SetCursorCamera();

                        HosokuTime = 1;
                        HosokuSX = PointerX;
                        HosokuSY = PointerY;
                        HosokuGX = x;
                        HosokuGY = y;
                    } else 
                    {
                        // In any other pointer mode, the pointer jumps to the tap, clamped like
                        // the other branches.
                        PointerX = x;
                        PointerY = y;


                        if (PointerX < -((MapMaxY - 2) * 30 - 30)) {
                            PointerX = -((MapMaxY - 2) * 30 - 30);
                        }
                        if (PointerX > (MapMaxX - 2) * 30 + 30 - 2) {
                            PointerX = (MapMaxX - 2) * 30 + 30 - 2;
                        }
                        if (PointerY > (30 * (MapMaxX - 1 + MapMaxY - 1)) / 2 - 3) {
                            PointerY = 30 * (MapMaxX - 1 + MapMaxY - 1) / 2 - 3;
                        }
                        if (PointerY < 0) {
                            PointerY = 0;
                        }

                        PointerTime = 40;
                    }
                }
                break;

                case TouchEvent.TYPE_END: // ドラッグ終了
                    TDragOn = 0;
                    TRoadSkip = 0;
                // Flings only after a camera drag. The speed is the final delta minus the newest
                // recorded one, with dy mapped onto the z axis.
                if (touchCameraPoint_.Size() > 0) {
                    if (touchDragCamera_ && TDragStart == 1) {
                        int[] point2 = (int[])touchCameraPoint_.FirstElement();
                        
                            touchCameraSpeed_.Set((int)dx - point2[0], 0.0f, (int)dy - point2[1]);
                            touchCameraDecimal_.Set(0.0f, 0.0f, 0.0f);
                    }
                }
                TDragStart = 0;
                
                break;
                case TouchEvent.TYPE_PINCH: // ピンチ
                    MapDrawFlag = 0;
                    touchBuildDrag_ = false;
                    // The stored pinch value may exceed GetScaleMax by PINCH_SACLE_PADDING. Above
                    // 100, the padding is subtracted but not below 100, so values from 100 to 100
                    // + padding all give scale 100.
                    pinchScaleValue_ = AppData.Clamp(pinchScaleValue_ + e.pinch, GetScaleMin(), GetScaleMax() + PINCH_SACLE_PADDING);
                    int siz = pinchScaleValue_;
                    if (siz > 100) {
                        siz = AppData.ClampMin(siz - PINCH_SACLE_PADDING, 100);
                    }
                    SetScale(siz);
                    // Stops a following drag or end event from panning or flinging the camera.
                    touchDragCamera_ = false;
                break;
            }
        }


        public override int GetTouchValue(int type, int index) {
            // Only the upper 16 bits name the touch kind; the lower bits can carry an index and
            // are dropped here.
            type &= unchecked((int)0xffff0000);
            switch (type)
            {
            case (1 << 17):
                return select_;
            }
            return base.GetTouchValue(type, index);
        }
        public override void SetTouchValue(int type, int value) {
            type &= unchecked((int)0xffff0000);
            switch (type)
            {
            case (1 << 17):
                select_ = value;
                return;
            }
            base.SetTouchValue(type, value);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
