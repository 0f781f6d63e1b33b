/*
 * Runs voice chat end to end through two sessions. The player holds a voice button for a number of
 * frames; the voice engine stores the recording, and the chat line reaches the other player's
 * connection. The other player records with a separate engine instance and sends its file id in a
 * voice chat line, which the player taps to play. The second test checks that a hold that is too
 * short, or one dragged upward, only shows a hint and sends nothing. Hold simulates press,
 * optional drag and release as UI events, ticking a frame after each.
 */
using System.Collections.Generic;
using System.IO;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using gcloud_voice;
using Server.Data;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Voice messages in the chat: held on a voice button, recorded once the server's voice data (14990) is in,
    /// uploaded to the voice service and sent on the chat's channel; another player's message plays from it.
    /// </summary>
    public class VoiceJobTests
    {
        private const string Chat = "UI Root/GUI_CHATUI/";

        /// <summary>The host's "press PATH", frames held (30 a second), then "release PATH".</summary>
        private static void Hold(GameSession s, string path, int frames, float dragUp = 0f)
        {
            GameObject button = s.Find(path);
            UICamera.Notify(button, "OnPress", true);
            EngineLoop.Tick();
            // The drag is sent once, right after the press, so by the release the pointer has
            // already moved upward off the button.
            if (dragUp > 0f)
            {
                UICamera.Notify(button, "OnDrag", new Vector2(0f, dragUp));
            }
            // At the 30 frames a second the summary gives, 90 frames is three seconds and 30
            // frames is one, which is why the tests use these counts.
            for (int i = 0; i < frames; i++)
            {
                EngineLoop.Tick();
            }
            UICamera.Notify(button, "OnPress", false);
            EngineLoop.Tick();
        }

        private static bool IsVoiceFrom(MUSocketConnectEventArgs e, string name)
        {
            // Field 1 is compared with the sender's name and field 4 with the chat type. The type
            // is compared as text because the fields arrive as strings.
            return e.fields[1] == name && e.fields[4] == ((int)ChatType.Voice).ToString();
        }

        [Fact]
        public void VoiceMessageHeldByOnePlayerReachesTheOtherAndTheOthersPlaysInHisChat()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("vera"));
                Assert.True(s.CreateRole("Vera", 0));
                using (SocialJobTests.Peer wes = SocialJobTests.Peer.Enter(s, "wes", "Wes"))
                {
                    s.Click("UI Root/GUI_MainUI/ChatBox");
                    s.Click(Chat + "Voice_Button");
                    // Holding for 90 frames, about three seconds, makes the recorded length read
                    // back below truncate to 3.
                    Hold(s, Chat + "VoiceInput_Button", 90);
                    Assert.Null(GameObject.Find(Chat + "SpeakeringObj"));

                    MUSocketConnectEventArgs heard = wes.WaitFor(s, 158, e => IsVoiceFrom(e, "Vera"));
                    // Field 8 holds the uploaded file's id before an '@'; the other player builds
                    // the same shape further down.
                    string fileID = heard.fields[8].Split('@')[0];
                    Assert.True(File.Exists(Path.Combine(GCloudVoiceEngine.StoreFolder, fileID)));
                    // Field 7 is parsed as a float and truncated, so 3.x seconds compares as 3.
                    Assert.Equal(3, (int)float.Parse(heard.fields[7]));

                    // the other player's client records and uploads with its own engine, then sends the id
                    GCloudVoiceEngine wesVoice = new GCloudVoiceEngine();
                    string wesFile = Path.Combine(Path.GetTempPath(), "wes-" + wes.RoleID + ".wav");
                    string wesID = null;
                    // The upload callback fills wesID, and the send below reads it right after
                    // UploadRecordedFile returns.
                    wesVoice.OnUploadReccordFileComplete += delegate(GCloudVoiceCompleteCode code, string path, string id) { wesID = id; };
                    wesVoice.SetAppInfo(GameServer.World.VoiceSDKGameID.ToString(), GameServer.World.VoiceSDKKey.ToString(), "wes");
                    wesVoice.Init();
                    wesVoice.SetMode(GCloudVoiceMode.Messages);
                    wesVoice.StartRecording(wesFile);
                    // Records for 60 frames, two seconds at the host's pace, matching the "2" the
                    // player's list shows later.
                    for (int i = 0; i < 60; i++)
                    {
                        EngineLoop.Tick();
                    }
                    wesVoice.StopRecording();
                    wesVoice.UploadRecordedFile(wesFile, 1000);
                    wes.Game.SpriteSendChat((int)ENUM_ChatChannel.Map, "Wes", string.Empty, wesID + "@hi Vera", ChatType.Voice, default(ChatMsgState), "2.0");

                    // Another player's line in the chat list is named by that player's role id.
                    string item = Chat + "TextList/" + wes.RoleID;
                    Assert.True(s.RunUntil(() => null != GameObject.Find(item + "/Audio_Button")));
                    Assert.Equal("2", s.Text(item + "/AudioTime_label"));
                    s.Click(item + "/Audio_Button");
                    GCloudVoiceEngine played = (GCloudVoiceEngine)GCloudVoice.GetEngine();
                    // The played file's bytes equal the recording, so the id sent in the chat led
                    // back to the same upload.
                    Assert.Equal(File.ReadAllBytes(wesFile), File.ReadAllBytes(played.PlayingFile));
                    File.Delete(wesFile);
                }
            }
        }

        [Fact]
        public void TooShortOrDraggedAwayRecordingIsNotSent()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("xena"));
                Assert.True(s.CreateRole("Xena", 0));
                s.Click("UI Root/GUI_MainUI/ChatBox");

                // under two seconds: the hint
                Hold(s, Chat + "Speaker_Button", 30);
                Assert.Contains(TMLocalization.Get("STR_LUYINSHIJIANBIXU3032"), s.Hints());

                // dragged up off the button: cancelled
                Hold(s, Chat + "Speaker_Button", 90, 100f);
                Assert.Contains(TMLocalization.Get("STR_QUXIAOYUYINXIAOXI5550"), s.Hints());

                // a text after them comes back alone: neither went out
                s.Type(Chat + "Input", "after the voice");
                // The channel's list is read as it fills. By the time the typed text has come
                // back, any voice line sent earlier would already be there.
                List<ChatMsg> chat = ChatManager.GetInstance().GetList(ENUM_ChatChannel.Chat_comprehensive);
                Assert.True(s.RunUntil(() => chat.Exists(m => m.Content == "after the voice")));
                Assert.DoesNotContain(chat, m => m.bIsVoice);
            }
        }
    }
}
