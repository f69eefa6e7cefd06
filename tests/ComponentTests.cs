/*
 * Checks single components on objects made by Add, which names a new GameObject, places it and
 * adds the component by type. Each test then turns frames with Engine.RunFrame or Host.RunUntil
 * and reads what the frame drew to GUI and Gizmos, or what was printed. A test presses a button by
 * setting GUI.clicked: the button whose text matches returns true in the following frames.
 */
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using Assets.Plugins;
using com.game.start;
using com.game.utils;
using UnityEngine;
using Xunit;

public class ComponentTests
{
    private static T Add<T>(string name, Vector3 position) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.position = position;
        return (T)go.AddComponent(typeof(T));
    }

    [Fact]
    public void FpsBoxShowsTheRateOfTheFramesRun()
    {
        using (Host host = new Host(RuntimePlatform.IPhonePlayer))
        {
            Add<FPS>("fps", Vector3.one);
            int frames = 0;
            Stopwatch clock = Stopwatch.StartNew();
            // Each condition call counts one frame and sleeps 15 ms, on top of RunUntil's 2 ms,
            // for 1.2 seconds; the measured rate is frames over elapsed time.
            host.RunUntil(() => { frames++; Thread.Sleep(15); return false; }, 1.2);
            double rate = frames / clock.Elapsed.TotalSeconds;
            string box = GUI.drawn.Single();
            Assert.StartsWith("Box  FPS: ", box);
            // The box's number must be within 30% of the measured rate; at about 17 ms a frame
            // that is near 58.
            Assert.InRange(float.Parse(box.Substring("Box  FPS: ".Length), CultureInfo.InvariantCulture), rate * 0.7, rate * 1.3);
        }
    }

    [Fact]
    public void FpsOnAndroidStartsOffAndItsButtonSwitchesTheMemoryQuery()
    {
        using (Host host = new Host())
        {
            FPS fps = Add<FPS>("fps", Vector3.one);
            Engine.RunFrame();
            Assert.Empty(GUI.drawn);
            fps.enabled = true;
            Engine.RunFrame();
            Assert.Contains("Button query mem", GUI.drawn);

            // Setting clicked presses the query button, and the activity's getMemory call shows up
            // among the printed Android calls.
            GUI.clicked = "query mem";
            Assert.True(host.RunUntil(() => host.Text.Contains("Android currentActivity.getMemory()")));
            // The reply arrives as a message, and its text becomes the button's label after a mem:
            // prefix.
            fps.gameObject.SendMessage("ReceiveMemory", "512MB");
            Engine.RunFrame();
            Assert.Contains("Button mem:512MB", GUI.drawn);

            GUI.clicked = "mem:512MB";
            Engine.RunFrame();
            // After the memory button is pressed, the query button is drawn again, even though a
            // reply of 600MB is then passed in directly.
            fps.ReceiveMemory("600MB");
            Engine.RunFrame();
            Assert.Contains("Button query mem", GUI.drawn);
        }
    }

    [Fact]
    public void MapHelpersComputeTheirBoundsAndDrawTheirGizmos()
    {
        using (new Host())
        {
            BoxCollider2D box = Add<BoxCollider2D>("range", new Vector3(1, 2, 0));
            box.center = new Vector2(0.5f, 0);
            box.size = new Vector2(2, 4);
            ShowMapMoveRange range = (ShowMapMoveRange)box.gameObject.AddComponent(typeof(ShowMapMoveRange));
            UnMoveableArea area = Add<UnMoveableArea>("area", new Vector3(1, 1, 0));
            area.Width = 2;
            area.Height = 4;
            Add<ShowGizmos>("point", new Vector3(3, 0, 0));
            Engine.RunFrame();

            // The collider's centre is (1 + 0.5, 2 + 0) and its size 2 by 4, so it spans x 0.5 to
            // 2.5 and y 0 to 4; the range reports these in thousandths: 500, 2500, 0, 4000.
            Assert.Equal(new[] { 500, 2500, 0, 4000 }, new[] { range.MinX, range.MaxX, range.MinY, range.MaxY });
            UnMoveRect rect = area.InitUnMoveableRect();
            // The area spans x 1 to 3 and y 0 to 4: the corner point (1, 0) counts as inside,
            // while (3.5, 2) and (2, -0.5) lie outside.
            Assert.True(rect.Contains(new Vector2(1, 0)));
            Assert.True(rect.Contains(new Vector2(2.5f, 3)));
            Assert.False(rect.Contains(new Vector2(3.5f, 2)));
            Assert.False(rect.Contains(new Vector2(2, -0.5f)));
            string green = Color.green + " ";
            // The gizmos expected are a sphere at the range object's position, the area's four
            // edges drawn round from (1, 0), then the point's sphere, all in green.
            Assert.Equal(new[]
            {
                green + "sphere (1.00, 2.00, 0.00) 0.05",
                green + "line (1.00, 0.00, 0.00) (1.00, 4.00, 0.00)",
                green + "line (1.00, 4.00, 0.00) (3.00, 4.00, 0.00)",
                green + "line (3.00, 4.00, 0.00) (3.00, 0.00, 0.00)",
                green + "line (3.00, 0.00, 0.00) (1.00, 0.00, 0.00)",
                green + "sphere (3.00, 0.00, 0.00) 0.05",
            }, Gizmos.drawn);
        }
    }

    [Fact]
    public void ComponentsFromTheLoadedMainCodeAreAddedAndStart()
    {
        using (Host host = new Host())
        {
            Host.UnpackedCode();
            AppStart app = host.Start();
            // The main code is put in the data folder, and LoadMain is started as a coroutine on
            // the start object before waiting for the main code to start.
            app.StartCoroutine(app.LoadMain());
            Assert.True(host.RunUntil(host.MainStarted));

            DynamicComponentHelper helper = Add<DynamicComponentHelper>("helper", Vector3.one);
            // The component type is named by its full name and must come from the loaded main
            // assembly.
            Component skill = helper.AddComponent("com.game.SkillLogic.ButterflySkill");
            Assert.Same(AppStart.MainAssembly, skill.GetType().Assembly);
            // Adding ButterflySkillData to a plain object must also bring a ButterflySkill that
            // starts there.
            Add<ButterflySkillData>("butterfly", Vector3.one);
            Assert.True(host.RunUntil(() => host.Text.Contains("ButterflySkill started on helper")
                && host.Text.Contains("ButterflySkill started on butterfly")));
        }
    }
}
