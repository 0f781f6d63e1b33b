/*
 * Registers two windows with the shared UI frame and opens one over the other. It checks the open
 * stack, the window depths, and label texts chosen by the open parameter. Closing the top window
 * must bring back the one below, and reopening a window must give it a new logic object. The frame
 * is one instance for the whole process, so the finally block releases it and destroys any scene
 * roots the windows created.
 */
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.UIEngine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class UiFrameworkTests
    {
        [Fact]
        public void ScreensOpenedThroughTheFrameLoadSetTheirLabelsAndCloseBackToTheOneBelow()
        {
            List<Transform> rootsBefore = new List<Transform>(EngineLoop.GetRoots());
            GameUIFrameLogic frame = GameUIFrameLogic.GetInstance();
            frame.Add(new ShenGeJueXingHelpUI(), string.Empty);
            frame.Add(new VIPTryGetTipsUILogic(), string.Empty);
            int helpType = (int)E_UIWindows_Type.E_UIWindows_ShenGeJueXingHelpUI;
            int vipType = (int)E_UIWindows_Type.E_UIWindows_VIPTeQuanTryUI;
            try
            {
                // OpenUI with true as the second argument opens the window; the same call with
                // false closes it, as done further down.
                frame.OpenUI(helpType, true, false);
                TMUIBase help = frame.GetUIInstanceByType(helpType);
                Assert.True(help.isOpen());
                Assert.Equal(TMLocalization.Get("STR_ShenGeJueXing_HelpDes") + TMLocalization.Get("STR_ShenGeJueXing_HelpDes1"),
                    help.GetLabel("AttributeLabelItem").text);

                // The param given to OpenUI picks the text the screen writes (1: expired privilege).
                frame.OpenUI(vipType, true, false, true, 1);
                TMUIBase vip = frame.GetUIInstanceByType(vipType);
                Assert.Equal(TMLocalization.Get("STR_GUIZUTEQUANGUOQI6498"), vip.GetLabel("VIPTitle").text);
                // The stack lists windows from bottom to top in opening order, and each newer
                // window is drawn at a greater depth.
                Assert.Equal(new[] { helpType, vipType }, frame.m_StackOpenedUI.ToArray());
                Assert.True(vip.WindowDepth > help.WindowDepth);

                frame.OpenUI(vipType, false, false);
                Assert.False(vip.isOpen());
                Assert.True(help.isOpen());
                Assert.Equal(new[] { helpType }, frame.m_StackOpenedUI.ToArray());
                // After the close, the top depth for the help window's level is the help window's
                // own, so the closed window no longer holds a depth there.
                Assert.Equal(help.WindowDepth, GameUIFrameLogic.GetTopDepthByWindowLevel(help.UIWindowLevel()));

                // a closed window's logic is released: the next opening is a new one
                frame.OpenUI(vipType, true, false);
                Assert.NotSame(vip, frame.GetUIInstanceByType(vipType));
                Assert.Equal(TMLocalization.Get("STR_GUIZUTEQUANTIYAN1505"), frame.GetUIInstanceByType(vipType).GetLabel("VIPTitle").text);
            }
            finally
            {
                frame.Release();
                // nor the UI root that the windows made: a later start would put its windows there
                GameSession.DestroyRootsNotIn(rootsBefore);
            }
        }
    }
}
