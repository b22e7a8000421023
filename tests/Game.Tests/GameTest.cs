using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh: a temporary persistent data folder, no saved progress, and
/// the startup scene loaded by the host's scenes.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N")));
        File.Delete(SavePath);
        Play.Boot();
    }

    protected static string SavePath
    {
        get { return Path.Combine(Application.streamingAssetsPath, "Runtime.dll"); }
    }

    /// <summary>Runs frames until the customer at that counter spot has arrived and shows an order.</summary>
    protected static CustomerOrder ArrivedCustomer(int spot)
    {
        for (int i = 0; i < 10000; i++)
        {
            GameObject customer = Operator.GetCurrentSceneCustomerQueue().GetCustomersAtCounter()[spot];
            if (customer && customer.transform.GetChild(0).GetComponent<CustomerOrder>().GetOrderItem() != OrderType.NONE)
            {
                return customer.transform.GetChild(0).GetComponent<CustomerOrder>();
            }
            EngineLoop.Step(Play.Frame);
        }
        throw new InvalidOperationException("No customer arrived at spot " + spot);
    }

    /// <summary>The item at the front of a dispenser's queue, the one the player takes.</summary>
    protected static GameObject FrontItem(BurgerPattySpawn dispenser)
    {
        return ((List<GameObject>)Wire.Get(dispenser, "pattySpawnList"))[0];
    }

    /// <summary>The tray standing ready on that side of the counter, or null.</summary>
    protected static Tray TrayOn(Side side)
    {
        return Array.Find(UnityEngine.Object.FindObjectsOfType<Tray>(), t => t.side == side && !t.isAccepted && t.transform.parent == null);
    }

    /// <summary>The counter's left tray: the shift starts, and the counter sets it out once the first customer has arrived.</summary>
    protected static Tray CounterTray()
    {
        Play.StartShift();
        ArrivedCustomer(0);
        return TrayOn(Side.LEFT);
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        File.Delete(SavePath);
    }
}
