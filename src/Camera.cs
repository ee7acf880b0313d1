/*
 * A first-person camera turns by yaw and pitch angles and writes its matrices into shared
 * JalneLin fields that shaders read. Initialize needs the graphics device, because
 * UpdateFOV reads the viewport size. Each Update first changes the angles: a slow pitch sweep in
 * screensaver mode, otherwise stick and key input. It then wraps yaw, clamps pitch and scales the
 * pending movement. Unless the camera is mounted, it then rotates the forward reference into a
 * target and rebuilds View, InvertView and the shared camera position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;

namespace JalneLin
{
    public class Camera
    {
        //VARIABLES

        //camera defaults
        public Vector3 cameraPosition = new Vector3(0.0f, 0.0f, 0.0f);
        private Vector3 cameraTarget = Vector3.Zero;
        private Vector3 cameraUpVector = Vector3.Up;
        /// <summary>
        /// Forward direction before rotation; the target is the position plus this vector rotated
        /// by pitch and yaw.
        /// </summary>
        private Vector3 cameraReference = new Vector3(0, 0, -1);

        //speeds
        private const float spinRate = 2.0f;
        /// <summary>
        /// Movement units per second, applied together with the frame time in Update.
        /// </summary>
        private const float moveRate = 120.0f;

        //movement vectors
        private Matrix rotationMatrix;
        /// <summary>
        /// Set from outside as a direction for this frame; Update overwrites it in place with the
        /// scaled value.
        /// </summary>
        public Vector3 movement = Vector3.Zero;
        private Vector3 transformedReference;

        //time
        private float timeDelta;

        //camera info
        public float cameraYaw = 0.0f;
        public float cameraPitch = 0.0f;

        /// <summary>
        /// Update overwrites this every frame from JalneLin.PlayerIndex, so the setter's
        /// value does not last.
        /// </summary>
        protected int playerIndex;
        /// <summary>
        /// Degrees; UpdateFOV divides it by 1.3, so 90 gives about 69.2 degrees for the projection.
        /// </summary>
        protected float fov = 90.0f;

        /// <summary>
        /// Direction of the screensaver pitch sweep, flipped at the ends of the pitch range.
        /// </summary>
        private bool goingUp = true;

        /// <summary>
        /// When true, Update still changes the angles but leaves the position, target and shared
        /// view matrices alone.
        /// </summary>
        public bool isMounted;

        //CLASS FUNCTIONS

        //initialize
        public void Initialize()
        {
            // All three matrices start as identity; UpdateFOV then replaces Projection and View.
            JalneLin.View = Matrix.Identity;
            JalneLin.InvertView = Matrix.Identity;
            JalneLin.Projection = Matrix.Identity;
            UpdateFOV();
        }

        //update FOV
        private void UpdateFOV()
        {
            // Example: a 1280 by 720 viewport gives an aspect ratio of about 1.78.
            float aspectRatio = (float)JalneLin.Device.Viewport.Width / (float)(JalneLin.Device.Viewport.Height);
            // The near plane is 1 and the far plane is 10000, so anything outside that depth range
            // is clipped.
            Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(fov / 1.3f), aspectRatio, 1.0f, 10000.0f, out JalneLin.Projection);
            // View is rebuilt from the stored position and target, so a FOV change also refreshes
            // it.
            Matrix.CreateLookAt(ref cameraPosition, ref cameraTarget, ref cameraUpVector, out JalneLin.View);
        }
        
        //player index
        public PlayerIndex PlayerIndex
        {
            get { return (PlayerIndex)playerIndex; }
            set { playerIndex = (int)value; }
        }
        
        //position
        public Vector3 Position 
        {
            get { return cameraPosition; }
            set { cameraPosition = value; }
        }

        //orientation
        public Vector3 Orientation
        {
            get { return cameraReference; }
            set { cameraReference = value; }
        }

        //target
        public Vector3 Target
        {
            get { return cameraTarget; }
            set { cameraTarget = value; }
        }

        //field of view
        public float FOV
        {
            get { return fov; }
            set
            {
            // Only values strictly between 0.1 and 110 are accepted; any other value is ignored
            // without notice.
            if ((value>.1) && (value<110))
                {
                fov=value;
                UpdateFOV();
                }
            }
        }

        //update camera position and angles
        public void Update(GameTime gameTime)
        {
            playerIndex = (int)JalneLin.PlayerIndex;
            // TimeSpan.Milliseconds is only the 0–999 millisecond part, so a 16 ms frame gives
            // 0.016 seconds.
            timeDelta = (float)gameTime.ElapsedGameTime.Milliseconds/1000;
 
            //screen saver
            if (JalneLin.mySpace.Mode == SpaceMode.ScreenSaver)
            {
                if (goingUp)
                {
                    if (cameraPitch < MathHelper.PiOver2)
                    {
                        // Adding ms/30000 per frame is 1/30 radian per second, so one sweep from
                        // -1.57 to 1.57 takes about 94 seconds.
                        cameraPitch += (float)gameTime.ElapsedGameTime.Milliseconds / 30000.0f;
                    }

                    // 1.57 is just below PiOver2, so this turn point is reached within the clamp
                    // applied further down.
                    if (cameraPitch >= 1.57f)
                    {
                        goingUp = false;
                    }
                }
                else
                {
                    if (cameraPitch > -MathHelper.PiOver2)
                    {
                        cameraPitch -= (float)gameTime.ElapsedGameTime.Milliseconds / 30000.0f;
                    }

                    if (cameraPitch <= -1.57f)
                    {
                        goingUp = true;
                    }
                }
            }
            else
            {
                //yaw rotations
                if ((JalneLin.Input.KeyboardState.IsKeyDown(Keys.Left)) || JalneLin.Input.GamePads[playerIndex].ThumbSticks.Right.X < 0)
                {
                    // Yaw changes by stick X × 2 × seconds, negated so that pushing right lowers
                    // yaw; X = 1 for 0.016 s gives -0.032 rad. The two sign branches do the same
                    // arithmetic; an arrow key counts as the stick pushed fully.
                    cameraYaw -= (JalneLin.Input.KeyboardState.IsKeyDown(Keys.Left) ? -1 : JalneLin.Input.GamePads[playerIndex].ThumbSticks.Right.X) * spinRate * timeDelta;
                }

                if ((JalneLin.Input.KeyboardState.IsKeyDown(Keys.Right)) || JalneLin.Input.GamePads[playerIndex].ThumbSticks.Right.X > 0)
                {
                    cameraYaw -= (JalneLin.Input.KeyboardState.IsKeyDown(Keys.Right) ? 1 : JalneLin.Input.GamePads[playerIndex].ThumbSticks.Right.X) * spinRate * timeDelta;
                }

                //pitch rotations
                if ((JalneLin.Input.KeyboardState.IsKeyDown(Keys.Down)) || JalneLin.Input.GamePads[playerIndex].ThumbSticks.Right.Y < 0)
                {
                    // The same pitch step as yaw, multiplied by JalneLin.InvertY.
                    cameraPitch += (JalneLin.Input.KeyboardState.IsKeyDown(Keys.Down) ? -1 : JalneLin.Input.GamePads[playerIndex].ThumbSticks.Right.Y) * spinRate * timeDelta * JalneLin.InvertY;
                }

                if ((JalneLin.Input.KeyboardState.IsKeyDown(Keys.Up)) || JalneLin.Input.GamePads[playerIndex].ThumbSticks.Right.Y > 0)
                {
                    cameraPitch += (JalneLin.Input.KeyboardState.IsKeyDown(Keys.Up) ? 1 : JalneLin.Input.GamePads[playerIndex].ThumbSticks.Right.Y) * spinRate * timeDelta * JalneLin.InvertY;
                }
                
                //fine rotation with the left stick
                float strafe = 15.0f;
                if (fov<40)
                {
                    // The divisor grows as the view narrows: fov 20 gives 15 + 20/40 × 30 = 30,
                    // which halves the left-stick turn rate for finer aiming when zoomed.
                    strafe=strafe+((40-fov)/40*30.0f);
                }
                if (JalneLin.Input.GamePads[playerIndex].ThumbSticks.Left.X < 0)
                {
                    // At fov 90, X = 1 and 0.016 s, this gives 1 × 2 / 15 × 0.016 ≈ 0.0021 rad.
                    cameraYaw -= JalneLin.Input.GamePads[playerIndex].ThumbSticks.Left.X * spinRate / strafe * timeDelta;
                }

                if (JalneLin.Input.GamePads[playerIndex].ThumbSticks.Left.X > 0)
                {
                    cameraYaw -= JalneLin.Input.GamePads[playerIndex].ThumbSticks.Left.X * spinRate / strafe * timeDelta;
                }

                if (JalneLin.Input.GamePads[playerIndex].ThumbSticks.Left.Y < 0)
                {
                    cameraPitch += JalneLin.Input.GamePads[playerIndex].ThumbSticks.Left.Y * spinRate / strafe * timeDelta;
                }

                if (JalneLin.Input.GamePads[playerIndex].ThumbSticks.Left.Y > 0)
                {
                    cameraPitch += JalneLin.Input.GamePads[playerIndex].ThumbSticks.Left.Y * spinRate / strafe * timeDelta;
                }
            }
            
            //angle limits (relative to world space)
            if (cameraYaw > MathHelper.TwoPi)
            {
                // One subtraction or addition is enough, because a single frame's turn is far less
                // than a full circle.
                cameraYaw -= MathHelper.TwoPi;
            }
            else if (cameraYaw < 0.0f)
            {
                cameraYaw += MathHelper.TwoPi;
            }
            // Pitch stays just short of straight up or down, so the look direction never lines up
            // with the up vector given to CreateLookAt.
            if (cameraPitch > 1.57f)
            {
                cameraPitch = 1.57f;
            }
            if (cameraPitch < -1.57f)
            {
                cameraPitch = -1.57f;
            }
            
            //scale the movement amount
            movement = movement * moveRate * timeDelta;

            // Movement has just been scaled: for example, (0, 0, -1) × 120 × 0.016 moves 1.92
            // units.
            if (!isMounted)
            {
            // Create a rotation matrix from the angles specificed.
            //   The angles are relative to the direction you are currently facing, so this must be calculated
            Matrix.CreateRotationY(cameraYaw, out rotationMatrix);
            
            //transform the movement vectors by the rotation matrix about the Y axis
            if (movement != Vector3.Zero)
            {
                // Movement is rotated by yaw only, since the pitch is added after this step, so
                // moving keeps height regardless of where the camera looks.
                Vector3.Transform(ref movement, ref rotationMatrix, out movement);
                cameraPosition += movement;
            }
            
            //pitch rotation so you can turn your neck up and down
            rotationMatrix = Matrix.CreateRotationX(cameraPitch) * rotationMatrix;
            
            //transform the reference vector by the rotation matrix
            Vector3.Transform(ref cameraReference, ref rotationMatrix, out transformedReference);

            //compute target of view from camera position and the reference vector
            Vector3.Add(ref cameraPosition, ref transformedReference, out cameraTarget);
            
            //compute the look-at matrix with the camera position, the target of view and the up vector
            Matrix.CreateLookAt(ref cameraPosition, ref cameraTarget, ref cameraUpVector, out JalneLin.View);
            // The inverse of the view is the camera's world transform; the terrain shader receives
            // it as viewInverse.
            JalneLin.InvertView = Matrix.Invert(JalneLin.View);

            // Shares the position for other code to read, and only while the camera is not
            // mounted.
            JalneLin.CameraPosition = cameraPosition;
            }
        }

        //update position based on offset
        public void MoveCameraOffset(Vector3 cameraOffset)
        {
            // The new position reaches the View matrix only at the next Update in which the camera
            // is not mounted.
            cameraPosition += cameraOffset;
        }

        //update the position of the camera
        public void MoveCameraPosition(Vector3 cameraPos)
        {
            // Replaces the position outright; the target and View stay unchanged until the next
            // Update.
            cameraPosition = cameraPos;
        }
    }
}
