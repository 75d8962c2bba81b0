/*
 * Touch-driven kinetic scrolling for a rectangular GUI region. Each Update call reads a single
 * touch and steps through a press, drag and fling state machine. It then shifts ContentsOffset
 * along the axis chosen by Mode. Dragging past Threshold records per-frame deltas, and on release
 * their average becomes a velocity that Deaccelerate lowers by 1 per call until it reaches zero.
 * The offset is clamped to the range from 0 to contents size minus box size on every call. Hitting
 * a vertical bound while moving stops the motion and raises MinimumOffsetReached or
 * MaximumOffsetReached.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;


namespace Assets.Leaderboards.UI
{
    /// <summary>
    /// Provides functionality for manipulating a 2D (GUI) scroll view.
    /// </summary>
    public class ScrollViewer
    {
        /// <summary>
        /// Pressed means touched but not yet dragged past Threshold. AutoScroll is the fling after
        /// release, and Stop means a touch landed during a fling.
        /// </summary>
        public enum ScrollViewerState : int
        {
            Steady = 0x00,
            Pressed = 0x01,
            ManualScroll = 0x02,
            AutoScroll = 0x03,
            Stop = 0x04,
        }

        /// <summary>
        /// Picks which delta component is recorded while dragging and which offset component the
        /// velocity moves.
        /// </summary>
        public enum ScrollViewerMode : int
        {
            Horizontally = 0x00,
            Vertically = 0x01
        }

        /// <summary>
        /// Raised only on the vertical axis, and only when the offset hits a bound while
        /// ScrollVelocity differs from DefaultScrollVelocity and a handler is set.
        /// </summary>
        public System.Action MinimumOffsetReached;
        public System.Action MaximumOffsetReached;

        /// <summary>
        /// Compared against touch points whose y has been flipped so the origin is at the top of
        /// the screen, so this rect uses top-left, y-down screen coordinates.
        /// </summary>
        public UnityEngine.Rect BoundingBox { get; set; }
        /// <summary>
        /// Only width and height are read, as the scrollable extent.
        /// </summary>
        public UnityEngine.Rect ContentsSize { get; set; }
        /// <summary>
        /// While true, every Update call moves ScrollVelocity one unit toward zero, whatever the
        /// current State.
        /// </summary>
        public bool Slowing { get; private set; }
        public bool UserInputEnabled { get; set; }
        public ScrollViewerMode Mode { get; set; }
        public ScrollViewerState State { get; private set; }
        /// <summary>
        /// A drag must move more than this many pixels on either axis before it becomes a manual
        /// scroll.
        /// </summary>
        public float Threshold { get; set; }
        public float DefaultScrollVelocity { get; set; }
        public float MaximumScrollVelocity { get; set; }
        /// <summary>
        /// Pixels added to the offset per Update call, not per second; a positive value decreases
        /// the offset so the content follows the finger.
        /// </summary>
        public float ScrollVelocity { get; private set; }


        private UnityEngine.Vector2 contentsOffset = UnityEngine.Vector2.zero;
        public UnityEngine.Vector2 ContentsOffset
        {
            get { return contentsOffset; }
            set { contentsOffset = value; }
        }

        const string DEBUG_TAG = "Assets.Leaderboards.UI.ScrollViewer => ";

        private UnityEngine.Vector2 previousPoint = UnityEngine.Vector2.zero;

        private bool mouseIsDown;

        /// <summary>
        /// Static, so every ScrollViewer instance shares this one list. It is cleared on each press
        /// inside the box.
        /// </summary>
        static readonly List<float> deltas = new List<float>();


      

        public ScrollViewer()
        {
            Threshold = 10.0f;
            DefaultScrollVelocity = 0.0f;
            MaximumScrollVelocity = 100.0f;
            UserInputEnabled = true;
            Mode = ScrollViewerMode.Horizontally;
            State = ScrollViewerState.Steady;
            ContentsOffset = UnityEngine.Vector2.zero;
            Slowing = true;
        }

        public ScrollViewer(UnityEngine.Rect position, UnityEngine.Rect size)
            : this()
        {
            BoundingBox = position;
            ContentsSize = size;
        }

        /// <summary>
        /// Converts a point into coordinates relative to BoundingBox's top-left corner. With the
        /// identity matrix the inverse is the identity, so the result is point minus the box
        /// origin. For example, a box at (100, 50) maps (130, 80) to (30, 30).
        /// </summary>
        public UnityEngine.Vector2 Map(UnityEngine.Vector2 point)
        {
            // matrix a = [1 0 0 1]
            float a1 = 1.0f, a2 = 0.0f, a3 = 0.0f, a4 = 1.0f;

            // determinant = DET([1 0 0 1]) = 1
            float det = a1 * a4 - a2 * a3;

            // inverted = INVERSE(mat)
            float inv = 1.0f / det;

            // translate(x)
            float tx = BoundingBox.x * a1 + BoundingBox.y * a3;

            // translate(y)
            float ty = BoundingBox.y * a4 + BoundingBox.x * a2;

            // calculate the cramer matrix
            a1 = a4 * inv;
            a2 *= inv;
            a3 *= inv;
            a4 = a1 * inv;
            // These offsets equal -BoundingBox.x and -BoundingBox.y.
            float i1 = (a3 * ty - a4 * tx) * inv;  // tx
            float i2 = (a2 * tx - a1 * ty) * inv;  // ty

            float x = point.x;
            float y = point.y;

            // transform the coordinates with the cramer matrix
            float nx = a1 * x + a3 * y + i1;
            float ny = a2 * x + a4 * y + i2;

            return new Vector2(nx, ny);
        }

        enum InputState : int
        {
            None,
            Began,
            Moved,
            Ended
        }

        /// <summary>
        /// Must run once per frame. Touch handling runs first, then deceleration, then the offset
        /// move, and the clamp and bound events run last, so a bound hit sees this frame's
        /// velocity.
        /// </summary>
        public void Update()
        {
            UnityEngine.Vector3 touchPoint = UnityEngine.Vector3.zero;

            InputState inputState = InputState.None;

            UnityEngine.Touch[] events = UnityEngine.Input.touches;

            // Zero touches or more than one leave inputState at None, so no transition happens and
            // only deceleration and clamping run.
            if (events.Length == 1)
            {
                touchPoint = events[0].position; 

                switch (events[0].phase)
                {
                    case TouchPhase.Began:
                        inputState = InputState.Began;
                        break;

                    case TouchPhase.Moved:
                        inputState = InputState.Moved;
                        break;

                    case TouchPhase.Ended:
                    case TouchPhase.Canceled:
                        inputState = InputState.Ended;
                        break;
                }
            }


            if (UserInputEnabled)
            {
                // Unity touch positions have y growing upward, while BoundingBox is in y-down GUI
                // space, so y is flipped before the hit test.
                UnityEngine.Vector2 point = new UnityEngine.Vector2(touchPoint.x, UnityEngine.Screen.height - touchPoint.y);

                bool contains = BoundingBox.Contains(point);

                switch (inputState)
                {
                    case InputState.Began:
                        if (contains == true)
                        {
                            // Starts a fresh gesture, so the release average covers only this
                            // drag.
                            deltas.Clear();

                            if (State == ScrollViewerState.Steady)
                            {
                                // pressed - update points
                                State = ScrollViewerState.Pressed;
                                previousPoint = point;
                            }
                            else if (State == ScrollViewerState.AutoScroll)
                            {
                                // pressed - stop and update point
                                State = ScrollViewerState.Stop;
                                // Touching during a fling halts it at once; Slowing is cleared so
                                // the default velocity is not decelerated further.
                                ScrollVelocity = DefaultScrollVelocity;
                                previousPoint = point;
                                Slowing = false;    
                            }
                        }
                        break;

                    case InputState.Moved:
                        if (contains == true && (State == ScrollViewerState.Pressed || State == ScrollViewerState.Stop))
                        {
                            ScrollVelocity = DefaultScrollVelocity;

                            // manual scroll after treshold

                            UnityEngine.Vector2 delta = point - previousPoint;

                            // With Threshold 10, a move of (12, 3) switches to ManualScroll, but
                            // (8, -9) does not.
                            if (delta.x > Threshold || delta.x < -Threshold || delta.y > Threshold || delta.y < -Threshold)
                            {
                                State = ScrollViewerState.ManualScroll;
                                previousPoint = point;
                            }
                        }
                        else if (State == ScrollViewerState.ManualScroll)
                        {
                            // Once in ManualScroll, moves are followed even outside BoundingBox,
                            // and each frame's delta directly becomes the velocity.
                            UnityEngine.Vector2 delta = point - previousPoint;

                            // update velocity with the diff
                            float deltaValue = Mode == ScrollViewerMode.Horizontally ? delta.x : delta.y;
                            deltas.Add(deltaValue);
                            ScrollVelocity = deltaValue;

                            previousPoint = point;
                        }
                        break;

                    case InputState.Ended:
                        if (State == ScrollViewerState.Pressed || State == ScrollViewerState.Stop)
                        {
                            // no manual scroll, reset state
                            State = ScrollViewerState.Steady;
                            ScrollVelocity = DefaultScrollVelocity;
                        }
                        else if (State == ScrollViewerState.ManualScroll)
                        {
                            // release of manual scroll
                            ScrollVelocity = deltas.Sum() / deltas.Count;
                            previousPoint = point;

                            // Velocity is the mean of the recorded deltas: drag deltas 6, 4 and 8
                            // give 6, which then decays 5, 4, 3 and so on, one per frame. An empty
                            // list gives 0/0, which is NaN, and that does not equal zero.
                            if (ScrollVelocity == 0.0f)
                            {
                                State = ScrollViewerState.Steady;
                                ScrollVelocity = DefaultScrollVelocity;
                            }
                            else
                            {
                                State = ScrollViewerState.AutoScroll;
                                Slowing = true;
                            }
                        }
                        break;
                }
            }

            // auto scroll and slow down
            if (Slowing == true)
            {
                // The acceleration is fixed at 1 unit per call, and MaximumScrollVelocity caps the
                // speed before each decrement.
                ScrollVelocity = Deaccelerate(ScrollVelocity, 1.0f, MaximumScrollVelocity);

                if (ScrollVelocity == 0.0f)
                {
                    State = ScrollViewerState.Steady;
                    ScrollVelocity = DefaultScrollVelocity;
                    Slowing = false;
                }
            }

            // update the scroll offset
            if (float.IsNaN(ScrollVelocity) == false)
            {
                if (Mode == ScrollViewerMode.Horizontally)
                    contentsOffset.x -= ScrollVelocity;
                else
                    contentsOffset.y -= ScrollVelocity;
            }
            else
            {
                // A NaN velocity, as produced by averaging an empty delta list, is never applied
                // to the offset; it is replaced by the default instead.
                ScrollVelocity = DefaultScrollVelocity;
            }

            // clamp the stop at the bound
            if (contentsOffset.x < 0.0f)
            {
                // min bound
                contentsOffset.x = 0.0f;
            }
            else if (contentsOffset.x > ContentsSize.width - BoundingBox.width)
            {
                // max bound
                contentsOffset.x = Clamp(ContentsSize.width - BoundingBox.width, 0.0f, ContentsSize.width - BoundingBox.width);
            }

            // As with x above, an offset past the far bound is set to contents minus box, and when
            // the contents are smaller than the box, Clamp(d, 0, d) with d negative yields 0. For
            // example, content 300 in a 400 box keeps the offset at 0.
            if (contentsOffset.y < 0.0f)
            {
                // min bound
                contentsOffset.y = 0.0f;

                // fire minimum event
                if (ScrollVelocity != DefaultScrollVelocity && MinimumOffsetReached != null)
                {
                    // Motion is reset before the handler runs, so a handler that changes the state
                    // or velocity is not overwritten here.
                    State = ScrollViewerState.Steady;
                    ScrollVelocity = DefaultScrollVelocity;
                    Slowing = false;
                    MinimumOffsetReached();
                }
            }
            else if (contentsOffset.y > ContentsSize.height - BoundingBox.height)
            {
                // max bound
                contentsOffset.y = Clamp(ContentsSize.height - BoundingBox.height, 0.0f, ContentsSize.height - BoundingBox.height);

                // fire maximum event
                if (ScrollVelocity != DefaultScrollVelocity && MaximumOffsetReached != null)
                {
                    State = ScrollViewerState.Steady;
                    ScrollVelocity = DefaultScrollVelocity;
                    Slowing = false;
                    MaximumOffsetReached();
                }
            }
        }
        
        /// <summary>
        /// Same reset that a bound hit performs, without raising any event.
        /// </summary>
        public void ResetVelocity()
        {
            State = ScrollViewerState.Steady;
            ScrollVelocity = DefaultScrollVelocity;
            Slowing = false;
        }

        /// <summary>
        /// Clamps speed to ±max, then moves it toward zero by a without crossing zero. For example,
        /// 150 with max 100 gives 99, and -0.5 with a of 1 gives 0.
        /// </summary>
        protected float Deaccelerate(float speed, float a, float max)
        {
            float value = Clamp(speed, -max, max);

            value = (value == 0.0f) ? value :
                    value > 0.0f ? System.Math.Max(0.0f, value - a) : System.Math.Min(0.0f, value + a);

            return value;
        }

        /// <summary>
        /// The maximum is applied first and the minimum last, so when minimum exceeds maximum the
        /// result is minimum.
        /// </summary>
        protected float Clamp(float value, float minimum, float maximum)
        {
            value = value > maximum ? maximum : value;
            value = value < minimum ? minimum : value;
            return value;
        }
    } // class ScrollViewer
} // namespace Assets.Leaderboards.UI
