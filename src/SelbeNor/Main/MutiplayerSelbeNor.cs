/*
 * Runs a two-player networked match over an XNA NetworkSession. Before a session exists it shows a
 * create/join menu; once a session exists, it trades one packet per local gamer per frame. Each
 * gamer is tagged on joining with a NetworkPacket: the host gets CNPlayer1 and the guest gets
 * CNPlayer2. Update first runs local logic and sends, then pumps the session, then reads remote
 * packets into the sender's tagged NetworkPacket. The shared choose-player flag selects the packet
 * layout written, the layout read (by length) and what Draw shows. The host simulates the ball and
 * sends its state, while the guest sends only its throw.
 */
namespace SelbeNor.Main
{
    using System;
    using System.Linq;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Net;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using SkinnedModel;
    using SelbeNor.Interace;
    using SelbeNor.Entity;

    /// <summary>
    /// One player's state on this machine: the fighter, its laser target and four Int32 values for
    /// the choose-player screen, which are written and read in exactly the order they are declared.
    /// </summary>
    public class NetworkPacket
    {
        /// <summary>
        /// The fighter whose position is written to every packet once the choose-player screen is
        /// over.
        /// </summary>
        public Gladiator CPlayer;

        //**** LaserTarget *****
        public LaserTarget CLaserTarget;

        //**** ChoosePlayerScreen Multiplayer Workaround
        public int iMuliiplayerChooseScreenSelectorPosition;
        /// <summary>
        /// Screen level: 0 shows the list with the selector arrow, 1 shows the chosen entry's
        /// stats, and any other value makes DrawChoosePlayerScreen mark that player ready.
        /// </summary>
        public int iMultiplayerChooseScreenLevel;
        /// <summary>
        /// Copied from the selector position when A is pressed at level 0, so it holds 0, 20, 40 or
        /// 60, the values DrawChoosePlayerScreen switches on.
        /// </summary>
        public int iMultiplayerChoosePlayerDecision;
        /// <summary>
        /// Starts at 100 and is only displayed and sent by the code here.
        /// </summary>
        public int iMultiplayerChoosePlayerHandicapLevel;

        /// <summary>
        /// A strPlayer of "Player1" puts the fighter at Z 150 holding the ball; any other string
        /// puts it at Z -150 without the ball. Only the exact string "Player1" selects the first
        /// side.
        /// </summary>
        public NetworkPacket(Game game, String strPlayer)
        {
            //**** ChoosePlayerScreen Multiplayer Workaround
            iMultiplayerChooseScreenLevel = 0;
            iMuliiplayerChooseScreenSelectorPosition = 0;
            iMultiplayerChoosePlayerDecision = 0;
            iMultiplayerChoosePlayerHandicapLevel = 100;

            CPlayer = new Gladiator(game);
            CPlayer.model = game.Content.Load<Model>("Game\\Gladiator\\Mesh\\mod_ch_gladiator");
            if (strPlayer == "Player1")
            {
                CPlayer.position = new Vector3(0.0f, 0.0f, 150.0f);
                // The holder starts at Z 150, the same spot where C2PlayerMultiplayer's
                // constructor places the ball.
                CPlayer.bBallAttached = true;
            }
            else
            {
                CPlayer.position = new Vector3(0.0f, 0.0f, -150.0f);
                CPlayer.bBallAttached = false;
            }
            // The fighter at Z 150 turns by minus 180 degrees, so both face the arena centre.
            CPlayer.rotation = new Vector3(0.0f, strPlayer == "Player1" ? -MathHelper.ToRadians(180.0f) : 0.0f, 0.0f);
            CPlayer.scale = 1.0f;
            CPlayer.Name = strPlayer;
            // LoadAnimation takes CPlayer.model, so the model has to be assigned first, as it is
            // above.
            CPlayer.Animation.LoadAnimation(CPlayer.model, 0, ref game);

            CLaserTarget = new LaserTarget();
        }
    }

    /// <summary>
    /// The constructor adds the component to Game.Components, so its Update and Draw run every
    /// frame without the caller registering it.
    /// </summary>
    public class C2PlayerMultiplayer : DrawableGameComponent
    {
        // Helper for serializing and deserializing custom network packets.
        PacketWriter packetWriter = new PacketWriter();
        PacketReader packetReader = new PacketReader();

        // Spritebatch and font for the connection status message.
        SpriteBatch spriteBatch;
        SpriteFont font;

        // Choose Player Screen
        public SpriteBatch SpriteBatch { set { spriteBatch = value; } }
        /// <summary>
        /// True while the choose-player screen is up. It decides which layout UpdateLocalGamer
        /// writes and whether DrawNetworkSession draws selection text, and only DrawNetworkSession
        /// clears it.
        /// </summary>
        private bool bMuliplayerChooseScreenActivate = true;

        // Camera
        Vector3 cameraPosition = new Vector3(592.0f, 561.0f, 0.0f);
        /// <summary>
        /// The camera looks from (592, 561, 0) toward (-395, -367, 0). Both matrices are built once
        /// in the constructor, so changing these fields afterwards does not move the view.
        /// </summary>
        Vector3 cameraLookAt = new Vector3(-395.0f, -367.0f, 00.0f);

        KeyboardState currentKeyboardState;
        GamePadState currentGamePadState;
        GraphicsDeviceManager graphics;


        const int screenWidth = 1067;
        const int screenHeight = 600;

        /// <summary>
        /// Two gamers per session and one local gamer per machine; Create and Find both use these
        /// limits.
        /// </summary>
        const int maxGamers = 2;
        const int maxLocalGamers = 1;

        NetworkSession networkSession;
        /// <summary>
        /// The latest GameTime from Update. It is kept so UpdateNetworkSession, UpdateLocalGamer
        /// and DrawNetworkSession's animation step can use it; Draw animates with Update's time,
        /// not its own.
        /// </summary>
        GameTime gt;

        //**** LaserTarget *****
        private LaserTarget CLaserTarget;

        //**** ChoosePlayerScreen Multiplayer Workaround
        private NetworkPacket Player1;
        private NetworkPacket Player2;

        /// <summary>
        /// Set by DrawChoosePlayerScreen when a gamer's screen level reaches a value other than 0
        /// or 1; once both are true, DrawNetworkSession leaves the screen.
        /// </summary>
        private bool bMultiplayerChoosePlayerScreenPlayer1Ready;
        private bool bMultiplayerChoosePlayerScreenPlayer2Ready;
        private IInput iInput;
        private IGlobalVariable iGlobalVariable;
        /// <summary>
        /// bKeyLockerDown gates the selector step in NavigateChoosePlayerScreen: the step runs only
        /// while the flag is false, and it sets the flag to true.
        /// </summary>
        private bool bKeyLockerDown;
        private bool bKeyLockerUp;
        private bool bKeyLockerLeft;
        private bool bKeyLockerRight;

        // Camera
        Matrix cameraProjectionMatrix;
        Matrix cameraViewMatrix;

        //**** Ball ****
        private Ball CBall;

        //**** Item ****
        private Item CItem;

        /// <summary>
        /// Filled by a failed create, join or invite join, or by the session's end reason; once it
        /// is non-empty, DrawMenuScreen shows it in place of the A/B prompt.
        /// </summary>
        string errorMessage;

        // Network Packet
        NetworkPacket CNPlayer1;
        /// <summary>
        /// The host's and guest's packets. GamerJoinedEventHandler tags gamers with these same
        /// objects, so reads and writes through gamer.Tag land here and the draw code sees them.
        /// </summary>
        NetworkPacket CNPlayer2;

        /// <summary>
        /// Adds up the elapsed milliseconds of each session frame.
        /// </summary>
        int iTimer;

        /// <summary>
        /// Requires the IGlobalVariable and IInput services to be registered before construction,
        /// because both are looked up here and used without null checks. Builds the fixed camera,
        /// the ball at Z 150, the item, both packets, and subscribes to the static invite event.
        /// </summary>
        public C2PlayerMultiplayer(Game game, ContentManager content)
            : base(game)
        {
            base.Game.Components.Add(this);
            this.iGlobalVariable = (IGlobalVariable)game.Services.GetService(typeof(IGlobalVariable));
            this.iInput = (IInput)game.Services.GetService(typeof(IInput));

            //****CAMERA INIT****
            cameraViewMatrix = Matrix.CreateLookAt(cameraPosition, cameraLookAt, Vector3.Up);
            // 22-degree vertical field of view with a near plane of 100 and a far plane of 5000,
            // so anything closer than 100 units to the camera is clipped.
            cameraProjectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(22.0f),
                                                                         game.GraphicsDevice.Viewport.AspectRatio,
                                                                         100.0f, 5000.0f);

            //**** Ball ****
            this.CBall = new Ball(ref game);
            CBall.position = new Vector3(0.0f, 0.0f, 150.0f);
            CBall.model = this.iGlobalVariable.GetContentManager().BALL;
            CBall.Name = "Ball";
            CBall.scale = 6.0f;
            CBall.bIsVisible = true;
            // Radius-10 sphere around the ball's starting position.
            CBall.boundingSphere = new BoundingSphere(CBall.position, 10);

            //**** Item ****
            this.CItem = new Item(game);
            this.CItem.model = base.Game.Content.Load<Model>(@"Game\Arena\Mesh\Mod_Prop_Item_00");
            this.CItem.scale = 1.0f;
            // The item's sphere is also centred on the ball's starting position, with radius 10.
            this.CItem.boundingSphere = new BoundingSphere(CBall.position, 10);

            CNPlayer1 = new NetworkPacket(game, "Player1");
            CNPlayer2 = new NetworkPacket(game, "Player2");

            // InviteAccepted is static, so this handler can run at any time, including while a
            // session already exists; the handler disposes that session before joining.
            NetworkSession.InviteAccepted += InviteAcceptedEventHandler;
        }

        protected override void LoadContent()
        {
            // spriteBatch and font exist only from here on, and DrawMessage and DrawMenuScreen
            // rely on both.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            font = base.Game.Content.Load<SpriteFont>(@"Fonts\Arial");
        }

        public override void Update(GameTime gameTime)
        {
            this.gt = gameTime;

            // Runs first, so Escape or Back exits even while a session is running.
            HandleInput();

            // networkSession becomes null again after a failed create or join, LeaveSession or a
            // session end, which returns the component to the menu.
            if (networkSession == null)
                UpdateMenuScreen();
            else
                UpdateNetworkSession();

            base.Update(gameTime);
        }

        void UpdateMenuScreen()
        {
            if (base.Game.IsActive)
            {
                // Create, Find and Join need a signed-in profile.
                ((IStorageManager)Game.Services.GetService(typeof(IStorageManager))).ForceUserToLogIn((int)iGlobalVariable.GetGlobalVariable().MASTERPLAYER);
                // A creates and B joins; if both are pressed in one frame, A wins.
                if (this.iInput.BButtonAActivate)
                {
                    CreateSession();
                }
                else if (this.iInput.BButtonBActivate)
                {
                    JoinSession();
                }
            }
        }

        /// <summary>
        /// NetworkSession.Create blocks, so DrawMessage presents the status text right away instead
        /// of waiting for Draw. On failure networkSession stays null and the menu shows the
        /// message.
        /// </summary>
        void CreateSession()
        {
            DrawMessage("Creating session...");

            try
            {
                networkSession = NetworkSession.Create(NetworkSessionType.PlayerMatch,
                                                       maxLocalGamers, maxGamers);

                HookSessionEvents();
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
            }
        }

        /// <summary>
        /// Joins the first session that Find returns. If none are found, it sets a message and
        /// stays on the menu. The using block disposes only the search result; the joined session
        /// remains open.
        /// </summary>
        void JoinSession()
        {
            DrawMessage("Joining session...");

            try
            {
                using (AvailableNetworkSessionCollection availableSessions =
                            NetworkSession.Find(NetworkSessionType.PlayerMatch, maxLocalGamers, null))
                {
                    if (availableSessions.Count == 0)
                    {
                        errorMessage = "No network sessions found.";
                        return;
                    }

                    networkSession = NetworkSession.Join(availableSessions[0]);

                    HookSessionEvents();
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
            }
        }

        /// <summary>
        /// Replaces any current session with the one from the accepted invite, showing status text
        /// immediately as CreateSession does.
        /// </summary>
        void InviteAcceptedEventHandler(object sender, InviteAcceptedEventArgs e)
        {
            DrawMessage("Joining session from invite...");

            // There is only one session field, so the old session is disposed here rather than
            // left open when it is overwritten.
            if (networkSession != null)
            {
                networkSession.Dispose();
                networkSession = null;
            }

            try
            {
                networkSession = NetworkSession.JoinInvited(maxLocalGamers);

                HookSessionEvents();
            }
            catch (Exception exception)
            {
                errorMessage = exception.Message;
            }
        }

        /// <summary>
        /// Must be called after every Create, Join or JoinInvited; without GamerJoined, no gamer
        /// gets a Tag and UpdateLocalGamer would find no packet.
        /// </summary>
        void HookSessionEvents()
        {
            networkSession.GamerJoined += GamerJoinedEventHandler;
            networkSession.SessionEnded += SessionEndedEventHandler;
        }

        void GamerJoinedEventHandler(object sender, GamerJoinedEventArgs e)
        {
            // On each machine the host maps to CNPlayer1 (Z 150, starts with the ball) and every
            // other gamer to CNPlayer2, so both machines keep their own copies of both packets.
            if (e.Gamer.IsHost)
                e.Gamer.Tag = CNPlayer1;
            else
                e.Gamer.Tag = CNPlayer2;
        }

        /// <summary>
        /// Leaves the session when the match is quit; the host's leaving ends it for the guest.
        /// The "Waiting for other Player" text leaves the font renderer with it.
        /// </summary>
        public void LeaveSession()
        {
            // Disposing and nulling sends the next Update back to the menu branch.
            if (networkSession != null)
            {
                networkSession.Dispose();
                networkSession = null;
            }
            iGlobalVariable.ClearFontRenderer();
        }

        /// <summary>
        /// Session events are raised during networkSession.Update, so this handler can null the
        /// field in the middle of UpdateNetworkSession; that is why a null check follows the Update
        /// call there.
        /// </summary>
        void SessionEndedEventHandler(object sender, NetworkSessionEndedEventArgs e)
        {
            errorMessage = e.EndReason.ToString();

            networkSession.Dispose();
            networkSession = null;
        }

        /// <summary>
        /// Order per frame: local gamers update and send, the session pumps the network and raises
        /// events, then queued packets are read.
        /// </summary>
        void UpdateNetworkSession()
        {
            iTimer += gt.ElapsedGameTime.Milliseconds;

            foreach (LocalNetworkGamer gamer in networkSession.LocalGamers)
            {
                UpdateLocalGamer(gamer);
            }

            networkSession.Update();

            // SessionEndedEventHandler may have disposed and nulled the session during Update.
            if (networkSession == null)
                return;

            foreach (LocalNetworkGamer gamer in networkSession.LocalGamers)
            {
                ReadIncomingPackets(gamer);
            }

            // Runs after the reads, so on the guest the bounding box follows the ball position
            // just received from the host.
            CBall.UpdateBoundingBox();
        }

        //**** ChoosePlayerScreen Multiplayer Workaround

        void NavigateChoosePlayerScreen(BravoRio.Engine.Generals.eController playerIndex, ref NetworkPacket localPlayer)
        {
            // **** Whole movement setup ****
            if (this.bKeyLockerDown != true)
            {
                // Worked case: on the first call at level 0 with position 0, the selector moves to
                // 20; later calls skip this block while bKeyLockerDown stays true. Position 60 has
                // no case, so it stays at 60.
                this.bKeyLockerDown = true;
                // Selector movement for first screen
                if (localPlayer.iMultiplayerChooseScreenLevel == 0)
                    switch (localPlayer.iMuliiplayerChooseScreenSelectorPosition)
                    {
                        case 0:
                            localPlayer.iMuliiplayerChooseScreenSelectorPosition = 20;
                            break;
                        case 20:
                            localPlayer.iMuliiplayerChooseScreenSelectorPosition = 40;
                            break;
                        case 40:
                            localPlayer.iMuliiplayerChooseScreenSelectorPosition = 60;
                            break;
                    }
            }

            // The buttons below are read from the Master controller.
            this.iInput.AsignePlayerIndex(BravoRio.Engine.Generals.eController.Master);
            // **** Whole navigate setup ****
            // A have to be pressed to navigate in the GUI
            if (this.iInput.BButtonAActivate)
            {

                // A at level 0 stores the selector position as the decision and goes to level 1; A
                // at level 1 goes to 2, which DrawChoosePlayerScreen counts as ready. Other levels
                // are left unchanged.
                switch (localPlayer.iMultiplayerChooseScreenLevel)
                {
                    case 0:
                        localPlayer.iMultiplayerChoosePlayerDecision = localPlayer.iMuliiplayerChooseScreenSelectorPosition;
                        localPlayer.iMultiplayerChooseScreenLevel++;
                        break;
                    case 1:
                        localPlayer.iMultiplayerChooseScreenLevel++;
                        break;
                }
            }

            // B have to be pressed to leaf the GUI
            if (this.iInput.BButtonBActivate)
            {

                // B steps back one level from 1 or 2; at level 0, or any other level, nothing
                // changes.
                switch (localPlayer.iMultiplayerChooseScreenLevel)
                {
                    case 0:
                        break;
                    case 1:
                        localPlayer.iMultiplayerChooseScreenLevel--;
                        break;
                    case 2:
                        localPlayer.iMultiplayerChooseScreenLevel--;
                        break;
                }
            }

        } // End NavigateChoosePlayerScreen

        /// <summary>
        /// Takes the gamer's packet from its Tag, writes either the selection layout or the in-game
        /// layout into the shared writer, and sends it once at the end.
        /// </summary>
        void UpdateLocalGamer(LocalNetworkGamer gamer)
        {
            // Look up the network packet of this gamer.
            NetworkPacket packet = gamer.Tag as NetworkPacket;

            //**** Method that handels the multiplayer workaround
            // then drawing the choose player screen
            //**** ChoosePlayerScreen Multiplayer Workaround
            if (bMuliplayerChooseScreenActivate)
            {
                // NetworkPacket is a class, so field changes made through this ref reach the
                // tagged object and the draw code.
                NavigateChoosePlayerScreen(BravoRio.Engine.Generals.eController.Master, ref packet);

                // Four Int32 values make 16 bytes, the exact length ReadIncomingPackets uses to
                // recognise this layout.
                this.packetWriter.Write(packet.iMuliiplayerChooseScreenSelectorPosition);
                this.packetWriter.Write(packet.iMultiplayerChooseScreenLevel);
                this.packetWriter.Write(packet.iMultiplayerChoosePlayerDecision);
                this.packetWriter.Write(packet.iMultiplayerChoosePlayerHandicapLevel);
            }
            else
            {
                // Whether this fighter held the ball before its input, which may throw it.
                bool bBallHeld = packet.CPlayer.bBallAttached;

                // Update the simulation and send new data to the network.
                packet.CPlayer.HandleInputOnlineMultiplayer(packet.CPlayer, gamer, CBall, gt, ref packet.CLaserTarget);

                // Runs after the input step, so this frame's movement and throw are applied before
                // the position is written.
                packet.CPlayer.Update(ref gt);

                if (gamer.IsHost)
                {
                    // Passed by ref so Ball.Update can change it; the value is not read
                    // afterwards.
                    Int16 sResetToZero = 0;
                    // Only the host simulates the ball; the guest receives its result over the
                    // network.
                    CBall.Update(
                            ref gt,
                            ref CBall,
                            ref CNPlayer2.CPlayer,
                            ref CNPlayer1.CPlayer,
                            ref this.CItem,
                            ref sResetToZero);

                    // While the guest holds the ball, the host keeps the ball's X on the guest's
                    // X.
                    if (CNPlayer2.CPlayer.bBallAttached == true)
                        CBall.position.X = CNPlayer2.CPlayer.position.X;
                }

                // The field order written here must match the read order in ReadIncomingPackets
                // exactly: position, then from the host the attached flag, ball position, flight
                // direction as an int and flying flag, from the guest holding the ball its flying
                // flag and flight direction as an Int16. Changing one side without the other
                // shifts every later read.
                this.packetWriter.Write(packet.CPlayer.position);
                if (gamer.IsHost == true)
                {
                    this.packetWriter.Write(CNPlayer2.CPlayer.bBallAttached);
                    this.packetWriter.Write(CBall.position);
                    this.packetWriter.Write((int)CBall.sFlightDirection);
                    this.packetWriter.Write(CBall.bIsFlying);
                }
                else if (!gamer.IsHost && bBallHeld == true)
                {
                    // Also written on the frame of the guest's throw, which has just released the
                    // ball, so the throw reaches the host.
                    this.packetWriter.Write(CBall.bIsFlying);
                    // Written as an Int16, 2 bytes, which matches the host's ReadInt16.
                    this.packetWriter.Write(CBall.sFlightDirection);
                }

            } // End multiplayer workaround
            // Send the packet data to everyone else.
            gamer.SendData(packetWriter, SendDataOptions.InOrder);
        }

        /// <summary>
        /// Drains every queued packet for this local gamer, skipping data sent by local gamers.
        /// </summary>
        void ReadIncomingPackets(LocalNetworkGamer gamer)
        {
            while (gamer.IsDataAvailable)
            {
                NetworkGamer sender;
                gamer.ReceiveData(packetReader, out sender);

                // With one local gamer per machine, this keeps a machine from applying its own
                // packets to itself.
                if (!sender.IsLocal)
                {
                    // On this machine, the sender's Tag is the local copy of that remote player's
                    // packet, for example CNPlayer2 when the host receives.
                    NetworkPacket packet = sender.Tag as NetworkPacket;

                    // The packet's length tells its layout: the selection screen's four Int32
                    // values, or a fighter's position and ball block. The peers leave the
                    // selection screen a few frames apart, so packets of both layouts arrive.
                    if (this.packetReader.Length == 4 * sizeof(Int32))
                    {
                        packet.iMuliiplayerChooseScreenSelectorPosition = this.packetReader.ReadInt32();
                        packet.iMultiplayerChooseScreenLevel = this.packetReader.ReadInt32();
                        packet.iMultiplayerChoosePlayerDecision = this.packetReader.ReadInt32();
                        packet.iMultiplayerChoosePlayerHandicapLevel = this.packetReader.ReadInt32();
                    }
                    else
                    {
                        // The in-game lengths never equal 16: a Vector3 is 12 bytes, so the host's
                        // packet is 12+1+12+4+1 = 30 bytes, a guest's packet while holding the
                        // ball is 12+1+2 = 15, and otherwise 12.
                        packet.CPlayer.position = packetReader.ReadVector3();
                        // Only the non-host receiver takes the ball state, because only the host
                        // writes it; the host keeps its own simulated ball and takes from the
                        // guest only its throw.
                        if (gamer.IsHost == false)
                        {
                            // CNPlayer2 is the guest's own fighter, so the host decides whether
                            // the guest holds the ball.
                            CNPlayer2.CPlayer.bBallAttached = this.packetReader.ReadBoolean();
                            CBall.position = packetReader.ReadVector3();
                            // The host wrote an int, so the value is read as an Int32 and narrowed
                            // back to Int16.
                            CBall.sFlightDirection = (Int16)this.packetReader.ReadInt32();
                            CBall.bIsFlying = this.packetReader.ReadBoolean();
                        }
                        else if (this.packetReader.Position < this.packetReader.Length)
                        {
                            // The guest's ball block, sent while it held the ball: the ball flies
                            // once the guest has thrown it.
                            if (this.packetReader.ReadBoolean() && CNPlayer2.CPlayer.bBallAttached)
                            {
                                // The throw is applied only while the host still sees the guest
                                // holding the ball. Bytes left unread when the condition fails do
                                // no harm, because the next ReceiveData refills the reader.
                                CNPlayer2.CPlayer.bBallAttached = false;
                                CBall.sFlightDirection = this.packetReader.ReadInt16();
                                CBall.bIsFlying = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The screen is cleared every frame before either the menu or the session is drawn.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);

            if (networkSession == null)
                DrawMenuScreen();
            else
                DrawNetworkSession();

            base.Draw(gameTime);
        }

        /// <summary>
        /// Shows either the last error or the A/B prompt.
        /// </summary>
        void DrawMenuScreen()
        {
            string message = string.Empty;

            if (!string.IsNullOrEmpty(errorMessage))
                message += "Error:\n" + errorMessage.Replace(". ", ".\n") + "\n\n";
            else
                message += "A = create session\nB = join session";

            // Draw the string twice to create a drop shadow, first in black and then in white.
            spriteBatch.Begin();
            spriteBatch.DrawString(font, message, new Vector2(161, 161), Color.Black);
            spriteBatch.DrawString(font, message, new Vector2(160, 160), Color.White);
            spriteBatch.End();
        }

        void DrawNetworkSession()
        {

            // Cleared at the start of the frame so the renderer holds only the text added below.
            iGlobalVariable.ClearFontRenderer();
            foreach (NetworkGamer gamer in networkSession.AllGamers)
            {
                // Checked inside the loop, so while fewer than two gamers are present, each pass
                // clears the selection text an earlier pass added and leaves only the waiting
                // text.
                if (networkSession.AllGamers.Count != 2)
                {
                    iGlobalVariable.ClearFontRenderer();
                    iGlobalVariable.AddFontToRenderer("Waiting for other Player", new Vector2(160, 160));
                }
                if (gamer.Tag != null)
                {

                    NetworkPacket packet = gamer.Tag as NetworkPacket;
                    // Draw the choose player screen
                    if (bMuliplayerChooseScreenActivate)
                    {
                        DrawChoosePlayerScreen(gamer, packet);
                        // Called with the same four fixed values on every frame while the screen
                        // is up.
                        this.iGlobalVariable.LoadPlayerSkill(
                            3,
                            3,
                            100,
                            100);
                        // The flag is cleared once both players have marked themselves ready.
                        // Clearing it switches both packet layouts on this machine from the next
                        // Update.
                        if (bMultiplayerChoosePlayerScreenPlayer1Ready && bMultiplayerChoosePlayerScreenPlayer2Ready)
                            this.bMuliplayerChooseScreenActivate = false;
                    }
                }
            }

            // Animation is advanced in Draw using the GameTime stored by Update.
            CNPlayer1.CPlayer.Animation.AnimationUpdate(gt);
            CNPlayer2.CPlayer.Animation.AnimationUpdate(gt);

            // Bounding boxes are refreshed here, after this frame's positions are final.
            CNPlayer1.CPlayer.UpdateBoundingBox();
            CNPlayer2.CPlayer.UpdateBoundingBox();

            this.DrawGameObjectAnimated(CNPlayer1.CPlayer, CNPlayer1.CPlayer.Animation.ANIMATIONPLAYER);
            this.DrawGameObjectAnimated(CNPlayer2.CPlayer, CNPlayer2.CPlayer.Animation.ANIMATIONPLAYER);

            // The ball is drawn after both fighters.
            this.DrawBallObject(CBall);

        } // End DrawNetworkSession

        /// <summary>
        /// Places the ball through each effect's matWorldViewProj parameter, so every effect on the
        /// ball model needs that parameter.
        /// </summary>
        private void DrawBallObject(Ball gameobject)
        {
            // Draw the model. A model can have multiple meshes, so loop.
            foreach (ModelMesh mesh in gameobject.model.Meshes)
            {

                // The shared ball model's parts carry the Ball effect (the local match gives them
                // it at start), so the ball is placed through its matWorldViewProj.
                foreach (Effect effect in mesh.Effects)
                {
                    // Use the matrices of the camera
                    Matrix world = Matrix.CreateFromYawPitchRoll(gameobject.rotation.Y,
                                                                    gameobject.rotation.X,
                                                                    gameobject.rotation.Z) *
                                                                    Matrix.CreateScale(gameobject.scale) *
                                                                    Matrix.CreateTranslation(gameobject.position);
                    // XNA uses row vectors, so world, then view, then projection takes the ball
                    // from model space to clip space.
                    effect.Parameters["matWorldViewProj"].SetValue(world * cameraViewMatrix * cameraProjectionMatrix);
                }
                // Draw the mesh, using the effects set above.
                mesh.Draw();
            }

        } // end DrawBallObject
        /// <summary>
        /// Draws a skinned fighter: every effect on the model needs World, Bones, View and
        /// Projection, and Bones takes the animation player's current skin transforms.
        /// </summary>
        private void DrawGameObjectAnimated(Gladiator Player, AnimationPlayer ap)
        {
            Matrix[] boneTransforms = ap.GetSkinTransforms();

            // Rotation, then uniform scale, then translation, so the fighter is turned in place
            // before being moved to its position.
            Matrix matWorld = Matrix.CreateFromYawPitchRoll(Player.rotation.Y,
                Player.rotation.X,
                Player.rotation.Z) *
                Matrix.CreateScale(Player.scale) *
                Matrix.CreateTranslation(Player.position);

            foreach (ModelMesh mesh in Player.model.Meshes)
            {

                foreach (Effect effect in mesh.Effects)
                {
                    effect.Parameters["World"].SetValue(matWorld);
                    effect.Parameters["Bones"].SetValue(boneTransforms);
                    effect.Parameters["View"].SetValue(cameraViewMatrix);
                    effect.Parameters["Projection"].SetValue(cameraProjectionMatrix);
                }

                mesh.Draw();
            }
        } //End DrawGameObjectAnimated

        /// <summary>
        /// Writes selection text for one gamer: the host's column is at X 0 and the guest's at X
        /// 500, with the arrow at X 200 or 700. The arrow's Y is the selector position, so values 0
        /// to 60 line up with the rows at Y 0 to 60.
        /// </summary>
        void DrawChoosePlayerScreen(NetworkGamer gamer, NetworkPacket networkPacket)
        {
            if (gamer.IsHost)
            {
                // Playerscraft chooser
                if (networkPacket.iMultiplayerChooseScreenLevel == 0)
                {
                    iGlobalVariable.AddFontToRenderer("<---", new Vector2(200, networkPacket.iMuliiplayerChooseScreenSelectorPosition));

                    iGlobalVariable.AddFontToRenderer("Diko", new Vector2(0, 0));
                    iGlobalVariable.AddFontToRenderer("Gooze", new Vector2(0, 20));
                    iGlobalVariable.AddFontToRenderer("Nihl", new Vector2(0, 40));
                    iGlobalVariable.AddFontToRenderer("Isi", new Vector2(0, 60));
                }
                else if (networkPacket.iMultiplayerChooseScreenLevel == 1)
                // get the values for the chosen player
                {
                    // The decision values 0, 20, 40 and 60 match the list rows; any other value
                    // shows only the handicap line.
                    switch (networkPacket.iMultiplayerChoosePlayerDecision)
                    {
                        case 0:
                            iGlobalVariable.AddFontToRenderer("Diko", new Vector2(0, 0));
                            iGlobalVariable.AddFontToRenderer("Speed", new Vector2(0, 20));
                            iGlobalVariable.AddFontToRenderer("Damage", new Vector2(0, 40));
                            iGlobalVariable.AddFontToRenderer("Health", new Vector2(0, 60));
                            break;
                        case 20:
                            iGlobalVariable.AddFontToRenderer("Gooze", new Vector2(0, 0));
                            iGlobalVariable.AddFontToRenderer("Speed", new Vector2(0, 20));
                            iGlobalVariable.AddFontToRenderer("Damage", new Vector2(0, 40));
                            iGlobalVariable.AddFontToRenderer("Health", new Vector2(0, 60));
                            break;
                        case 40:
                            iGlobalVariable.AddFontToRenderer("Nihl", new Vector2(0, 0));
                            iGlobalVariable.AddFontToRenderer("Speed", new Vector2(0, 20));
                            iGlobalVariable.AddFontToRenderer("Damage", new Vector2(0, 40));
                            iGlobalVariable.AddFontToRenderer("Health", new Vector2(0, 60));
                            break;
                        case 60:
                            iGlobalVariable.AddFontToRenderer("Isi", new Vector2(0, 0));
                            iGlobalVariable.AddFontToRenderer("Speed", new Vector2(0, 20));
                            iGlobalVariable.AddFontToRenderer("Damage", new Vector2(0, 40));
                            iGlobalVariable.AddFontToRenderer("Health", new Vector2(0, 60));
                            break;

                    }
                    iGlobalVariable.AddFontToRenderer("Handicap " + networkPacket.iMultiplayerChoosePlayerHandicapLevel, new Vector2(0, 80));
                }
                else
                {
                    // Readiness is recorded here inside drawing, so it is set only while
                    // DrawNetworkSession runs with a tagged host gamer.
                    bMultiplayerChoosePlayerScreenPlayer1Ready = true;
                }
            }
            else // Draw the data of player 2
            {
                if (networkPacket.iMultiplayerChooseScreenLevel == 0)
                {
                    // The guest's arrow uses the same Y rule as the host's, offset 500 to the
                    // right.
                    iGlobalVariable.AddFontToRenderer("<---", new Vector2(700, networkPacket.iMuliiplayerChooseScreenSelectorPosition));

                    iGlobalVariable.AddFontToRenderer("Diko", new Vector2(500, 0));
                    iGlobalVariable.AddFontToRenderer("Gooze", new Vector2(500, 20));
                    iGlobalVariable.AddFontToRenderer("Nihl", new Vector2(500, 40));
                    iGlobalVariable.AddFontToRenderer("Isi", new Vector2(500, 60));
                }
                else if (networkPacket.iMultiplayerChooseScreenLevel == 1)
                {
                    // get the values for the chosen player
                    switch (networkPacket.iMultiplayerChoosePlayerDecision)
                    {
                        case 0:
                            iGlobalVariable.AddFontToRenderer("Diko", new Vector2(500, 0));
                            iGlobalVariable.AddFontToRenderer("Speed", new Vector2(500, 20));
                            iGlobalVariable.AddFontToRenderer("Damage", new Vector2(500, 40));
                            iGlobalVariable.AddFontToRenderer("Health", new Vector2(500, 60));
                            break;
                        case 20:
                            iGlobalVariable.AddFontToRenderer("Gooze", new Vector2(500, 0));
                            iGlobalVariable.AddFontToRenderer("Speed", new Vector2(500, 20));
                            iGlobalVariable.AddFontToRenderer("Damage", new Vector2(500, 40));
                            iGlobalVariable.AddFontToRenderer("Health", new Vector2(500, 60));
                            break;
                        case 40:
                            iGlobalVariable.AddFontToRenderer("Nihl", new Vector2(500, 0));
                            iGlobalVariable.AddFontToRenderer("Speed", new Vector2(500, 20));
                            iGlobalVariable.AddFontToRenderer("Damage", new Vector2(500, 40));
                            iGlobalVariable.AddFontToRenderer("Health", new Vector2(500, 60));
                            break;
                        case 60:
                            iGlobalVariable.AddFontToRenderer("Isi", new Vector2(500, 0));
                            iGlobalVariable.AddFontToRenderer("Speed", new Vector2(500, 20));
                            iGlobalVariable.AddFontToRenderer("Damage", new Vector2(500, 40));
                            iGlobalVariable.AddFontToRenderer("Health", new Vector2(500, 60));
                            break;
                    }

                    iGlobalVariable.AddFontToRenderer("Handicap " + networkPacket.iMultiplayerChoosePlayerHandicapLevel, new Vector2(500, 80));
                }
                else
                {
                    // Player 2 has choosen the character
                    bMultiplayerChoosePlayerScreenPlayer2Ready = true;
                }
            }
        }

        /// <summary>
        /// Clears, draws and calls Present directly, so the text shows during blocking network
        /// calls made from Update, outside the normal Draw.
        /// </summary>
        void DrawMessage(string message)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);

            // Draw the string twice to create a drop shadow, first in black and then in white.
            spriteBatch.Begin();
            spriteBatch.DrawString(font, message, new Vector2(161, 161), Color.Black);
            spriteBatch.DrawString(font, message, new Vector2(160, 160), Color.White);
            spriteBatch.End();
            GraphicsDevice.Present();
        }

        /// <summary>
        /// The gamepad is read from the MASTERPLAYER index, and exit is allowed only while the game
        /// window is active.
        /// </summary>
        void HandleInput()
        {
            currentKeyboardState = Keyboard.GetState();
            currentGamePadState = GamePad.GetState(iGlobalVariable.GetGlobalVariable().MASTERPLAYER);
            if (this.Game.IsActive && IsPressed(Keys.Escape, Buttons.Back))
                Game.Exit();
        }

        /// <summary>
        /// True if either the key or the button is down in the state read this frame.
        /// </summary>
        bool IsPressed(Keys key, Buttons button)
        {
            return currentKeyboardState.IsKeyDown(key) ||
                   currentGamePadState.IsButtonDown(button);
        }
    }
}
