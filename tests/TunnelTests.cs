/*
 * Checks how the platform spawner lays out and recycles twelve tunnel platforms. After start they
 * lie end to end along Z, each one in the ring slot that matches its Z rotation and one slot away
 * from its neighbour. A platform whose far end the player reaches moves behind the last one. With
 * a probability setting of 0, every pushed platform gets a SpecialPoint child. RespawnAll reorders
 * and lays out the whole row again from a given platform. EndToEnd and OneStep are the spacing and
 * slot checks the tests share.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TunnelTests : SceneTest
{
    /// <summary>
    /// The centres lie half of each length apart so the ends touch: a platform with BoundZ 3 at z
    /// 0, followed by one with BoundZ 2, puts the second at z 2.5. The check uses three decimals.
    /// </summary>
    static void EndToEnd(PlatformAI before, PlatformAI after) =>
        Assert.Equal(before.transform.position.z + before.BoundZ / 2 + after.BoundZ / 2, after.transform.position.z, 3);

    /// <summary>
    /// Slots wrap modulo 8, so 7 to 0 gives (0 - 7 + 8) % 8 = 1 and 0 to 7 gives 7; both pass,
    /// while staying in the same slot or jumping two slots fails.
    /// </summary>
    static void OneStep(int slot, int next) => Assert.Contains((next - slot + 8) % 8, new[] { 1, 7 });

    [Fact]
    public void StartLaysThePlatformsEndToEndIntoTheirSlots()
    {
        PlatformSpawner spawner = Tunnel(out _);
        Run(2);

        // The first platform keeps length 3 and slot 0, and the rest get lengths from 1 to 2.
        Assert.Equal(3, spawner.AllPlatforms[0].BoundZ);
        Assert.Equal(0, spawner.AllPlatforms[0].QuadrantValue);
        for (int i = 0; i < 12; i++)
        {
            PlatformAI platform = spawner.AllPlatforms[i];
            // Only X and Y are compared with the slot, since the spacing sets Z.
            Near(Slot(platform.QuadrantValue), new Vector3(platform.transform.position.x, platform.transform.position.y, 0));
            Assert.Equal(new Vector3(0, 0, platform.QuadrantValue * 45), platform.transform.eulerAngles);
            Assert.Same(PlatformSpawner.PlatformsContainer, platform.transform.parent);
            if (i > 0)
            {
                Assert.InRange(platform.BoundZ, 1, 2);
                EndToEnd(spawner.AllPlatforms[i - 1], platform);
                OneStep(spawner.AllPlatforms[i - 1].QuadrantValue, platform.QuadrantValue);
            }
        }
    }

    [Fact]
    public void PassingTheFrontPlatformSendsItBehindTheLastOneAndWrapsTheSlots()
    {
        PlatformSpawner spawner = Tunnel(out Transform player);
        EngineHost.Frame();
        for (int n = 0; n < 24; n++)
        {
            PlatformAI front = spawner.AllPlatforms[0], last = spawner.AllPlatforms[11];
            // The last slot alternates between 0 and 7, so the wrap between 7 and 0 is tested in
            // both directions.
            last.QuadrantValue = n % 2 * 7;
            float farEnd = front.transform.position.z + front.BoundZ / 2;
            // Just short of the far end nothing moves, and reaching it sends the front platform to
            // index 11.
            player.position = new Vector3(0, 0, farEnd - 0.1f);
            Run(2 / 60f);
            Assert.Same(front, spawner.AllPlatforms[0]);

            player.position = new Vector3(0, 0, farEnd);
            Run(2 / 60f);
            Assert.Same(front, spawner.AllPlatforms[11]);
            EndToEnd(last, front);
            OneStep(last.QuadrantValue, front.QuadrantValue);
        }
    }

    [Fact]
    public void EveryPushedPlatformCarriesASpecialPointIntoItsSlot()
    {
        PlatformSpawner spawner = Tunnel(out _, specialPointProbability: 0);
        Run(2);

        // The first platform is never pushed, so the platform's own transform is its only one.
        Assert.Single(spawner.AllPlatforms[0].GetComponentsInChildren<Transform>());
        for (int i = 1; i < 12; i++)
        {
            PlatformAI platform = spawner.AllPlatforms[i];
            Transform point = platform.GetComponentsInChildren<Transform>().Single(t => t != platform.transform);
            Assert.Equal("SpecialPoint", point.name);
            // The platform's up axis at the push pointed from its scene slot toward the centre.
            Vector3 up = Slot(i % 8) / -3;
            // The point sits 0.6 along that axis, or -0.6 when the slot is from 3 to 6.
            float side = platform.QuadrantValue > 2 && platform.QuadrantValue < 7 ? -0.6f : 0.6f;
            Near(platform.transform.position + up * side, point.position);
        }
    }

    [Fact]
    public void RespawnAllReordersFromTheCurrentPlatformAndLaysTheTunnelAgain()
    {
        PlatformSpawner spawner = Tunnel(out _);
        EngineHost.Frame();
        PlatformAI[] before = spawner.AllPlatforms.ToArray();
        // Platform 3 is moved far away so that what ForceReset restores can be seen.
        before[3].transform.position = new Vector3(5, 5, 40);

        before[3].ForceReset();
        Assert.Equal(0, before[3].QuadrantValue);
        // ForceReset puts it in slot 0, below the centre, with no rotation.
        Assert.Equal(new Vector3(0, -3, 0), before[3].transform.position);
        Assert.Equal(new Vector3(0, 0, 0), before[3].transform.eulerAngles);

        spawner.RespawnAll(before[3]);
        // The given platform comes first, then the ones before it in reverse order, then the rest
        // in order.
        Assert.Equal(new[] { 3, 2, 1, 0, 4, 5, 6, 7, 8, 9, 10, 11 }.Select(i => before[i]), spawner.AllPlatforms);
        // The new first platform gets length 3, like the first one at start.
        Assert.Equal(3, before[3].BoundZ);
        for (int i = 1; i < 12; i++)
        {
            EndToEnd(spawner.AllPlatforms[i - 1], spawner.AllPlatforms[i]);
        }
    }
}
