/*
 * Tests the camera rig by sending messages to the UI hub and running frames. Stick axes move the
 * rig in follow mode, and SwitchCamera cycles the modes. Pages set zoom, pitch and yaw, a touch
 * drag turns the rig in the shop, and zoom eases and reports ZoomPercent. The ammo text follows
 * the chosen unit's weapon. Positions are read through the parent chain of transforms, and Near
 * allows a small distance of error.
 */
using System.Collections.Generic;
using CyreLor.Example;
using UnityEngine;
using Xunit;

namespace CyreLor.Tests
{
    public class CameraTests : SceneTest
    {
        private Transform Rig => game.rig.transform;
        private Transform Pivot => game.camera.transform.parent;

        /// <summary>
        /// Keys 0 and 1 carry the stick's x and y, and key 2 carries rightX, which is 0 unless
        /// given.
        /// </summary>
        private static void Axis(float x, float y, float rightX = 0) =>
            StaticType.UI.Reaction(Message.Axis, new Dictionary<int, float> { [0] = x, [1] = y, [2] = rightX });

        /// <summary>
        /// Compares by distance rather than per axis: the test passes when the difference vector is
        /// shorter than 0.05.
        /// </summary>
        private static void Near(Vector3 expected, Vector3 actual)
        {
            Assert.True((expected - actual).magnitude < 0.05f, $"{expected} != {actual}");
        }

        [Fact]
        public void FollowsTheUnitWithTheStickOffsetAlongTheYaw()
        {
            // Two frames first, so every Start has run before the camera is switched.
            Frames(2);
            StaticType.UI.Reaction(Message.SwitchCamera);
            Frames(100);
            Near(Vector3.zero, Rig.position);

            Axis(1, 1);
            Frames(100);
            // Stick (1, 1) ends 2.5 units out along the diagonal, with yaw 0: 2.5 / √2 ≈ 1.77 on
            // both x and z.
            Near(new Vector3(1.77f, 0, 1.77f), Rig.position);
            Axis(1, 1, 1);
            Frames(100);
            // Adding rightX 1 puts 2.5 more on x only: 1.77 + 2.5 = 4.27, while z stays 1.77.
            Near(new Vector3(4.27f, 0, 1.77f), Rig.position);
            Axis(0, 0);
            Frames(100);
            Near(Vector3.zero, Rig.position);

            StaticType.UI.Reaction(Message.RequestPage, Page.Battle);
            Axis(0, 1);
            Axis(0, 0);
            Frames(100);
            // Both axis messages go in before any frame runs, yet on the battle page the rig still
            // ends 2.5 out on z after the release, unlike the zero it returned to above.
            Near(new Vector3(0, 0, 2.5f), Rig.position);

            game.gameManager.Choose(game.units[1]);
            Frames(100);
            Near(new Vector3(10, 0, 7.5f), Rig.position);
        }

        [Fact]
        public void SwitchCameraCyclesTheModes()
        {
            Frames(2);
            StaticType.UI.Reaction(Message.SwitchCamera);
            // The tuple checks the orthographic flag, near clip plane, rig yaw and pivot pitch in
            // one assertion; the third switch changes only the yaw, to 135.
            Assert.Equal((false, 0.01f, 0f, 50f), (game.camera.orthographic, game.camera.nearClipPlane, Rig.eulerAngles.y, Pivot.localEulerAngles.x));
            StaticType.UI.Reaction(Message.SwitchCamera);
            Assert.Equal((true, -100f, 0f, 45f), (game.camera.orthographic, game.camera.nearClipPlane, Rig.eulerAngles.y, Pivot.localEulerAngles.x));
            StaticType.UI.Reaction(Message.SwitchCamera);
            Assert.Equal((true, -100f, 135f, 45f), (game.camera.orthographic, game.camera.nearClipPlane, Rig.eulerAngles.y, Pivot.localEulerAngles.x));
        }

        [Fact]
        public void PagesSetZoomPitchAndYawAndTheShopTurnsByTouch()
        {
            // After six frames the page is DailyBonus, not the Base page the hub queues at start,
            // so a later request has replaced it.
            Frames(6);
            Assert.Equal(Page.DailyBonus, game.ui.Page);
            StaticType.UI.Reaction(Message.RequestPage, Page.Base);
            // The yaw on the base page is only checked to be one of the four diagonals.
            Assert.Contains(Rig.eulerAngles.y, new[] { 225f, 45f, 315f, 135f });
            Assert.Equal(45f, Pivot.localEulerAngles.x);

            StaticType.UI.Reaction(Message.RequestPage, Page.Shop);
            Frames(300);
            // Precision 3 compares to three decimal places, which the eased zoom reaches within
            // 300 frames.
            Assert.Equal(3.2f, game.camera.orthographicSize, 3);
            Assert.Equal((25f, 180f, -1.3f, 32), (Pivot.localEulerAngles.x, Rig.eulerAngles.y, game.camera.transform.localPosition.y, game.camera.cullingMask));

            game.gameManager.Choose(game.units[1]);
            Input.touches = new[] { new Touch { position = new Vector2(100, 900), deltaPosition = new Vector2(6, 0) } };
            Scene.Frame(0.1f);
            // A 6-pixel x drag high on the screen, at y 900, turns the rig by 30 degrees, from 180
            // to 210.
            Assert.Equal(210f, Rig.eulerAngles.y, 3);
            Input.touches = new[] { new Touch { position = new Vector2(100, 100), deltaPosition = new Vector2(6, 0) } };
            // The same drag low on the screen, at y 100, leaves the yaw at 210, so only touches in
            // part of the screen turn the rig.
            Scene.Frame(0.1f);
            // Input is static and outlives the frame; left set, the touch would act on every later
            // frame and test.
            Input.touches = new Touch[0];
            Assert.Equal(210f, Rig.eulerAngles.y, 3);
            Near(Vector3.zero, Rig.position);

            StaticType.UI.Reaction(Message.RequestPage, Page.Main);
            Frames(300);
            // The main page puts back zoom 10, pitch 45 and culling mask -1, undoing the shop's
            // settings.
            Assert.Equal((10f, 45f, -1), (game.camera.orthographicSize, Pivot.localEulerAngles.x, game.camera.cullingMask));
        }

        [Fact]
        public void ZoomEasesAndSendsZoomPercentOnACrossingOfHalf()
        {
            var hub = new Recorder();
            StaticType.UI.AddSubscriber(hub);
            Frames(2);
            StaticType.UI.Reaction(Message.Zoom, 0.8f);
            Frames(1);
            // After one frame the size lies between the start and the target of 26, so the zoom
            // eases rather than jumps.
            Assert.InRange(game.camera.orthographicSize, 10.1f, 25f);
            Frames(300);
            Assert.Equal(26f, game.camera.orthographicSize, 3);
            StaticType.UI.Reaction(Message.Zoom, 0.3f);
            StaticType.UI.Reaction(Message.Zoom, 0.6f);
            StaticType.UI.Reaction(Message.Zoom, 0.6f);
            // ZoomPercent carries a bool and goes out only when zoom crosses one half. 0.8 crosses
            // above (true), 0.3 below (false) and the first 0.6 above again (true); the repeated
            // 0.6 crosses nothing and sends nothing.
            Assert.Equal(new object[] { true, false, true }, hub.messages.FindAll(m => m.message == Message.ZoomPercent).ConvertAll(m => m.parameters[0]));
        }

        [Fact]
        public void PerspectiveZoomEases()
        {
            Frames(2);
            StaticType.UI.Reaction(Message.SwitchCamera);
            StaticType.UI.Reaction(Message.Zoom, 1f);
            Frames(300);
            StaticType.UI.Reaction(Message.Zoom, 0f);
            Frames(1);
            // One frame after zooming from 1 to 0, the camera is only partway to its target z of
            // -30.
            Assert.InRange(game.camera.transform.localPosition.z, -18.9f, -18.1f);
            Frames(300);
            Assert.Equal(-30f, game.camera.transform.localPosition.z, 3);
        }

        [Fact]
        public void AmmunitionShowsTheCurrentUnitsWeapon()
        {
            Frames(1);
            game.weapons[0].Fire();
            // Fire takes one from the cage, so the first number drops while the ammunition stays
            // 90.
            Assert.Equal("29/90", game.shells.text);
            game.gameManager.Choose(game.units[1]);
            game.weapons[1].Fire();
            game.weapons[1].Fire();
            // After the second unit is chosen, the text shows that unit's weapon: two of its shots
            // give 28.
            Assert.Equal("28/90", game.shells.text);
        }
    }
}
