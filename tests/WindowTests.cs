/*
 * Tests for Window blocks placed from screen rectangles and for the title-bar overlap rule in
 * RectUtil. MakeBlock builds a block by hand. The tests then give SetPostionAndScale a front
 * window's rect, the block's own rect, a stacking order and a client rect. They check the stored
 * raw rect, the transforms and the collider layout against worked numbers.
 */
using System;
using SyveMex;
using TMPro;
using UnityEngine;
using Xunit;

public class WindowTests : SceneTest
{
    /// <summary>
    /// The block's window is 500 wide and 200 high from (100,100). Its client starts at top 130, so
    /// the title bar covers rows 100 to 129.
    /// </summary>
    private static readonly RECT my = new RECT { hWnd = (IntPtr)1, left = 100, top = 100, right = 600, bottom = 300 };
    private static readonly RECT client = new RECT { left = 110, top = 130, right = 590, bottom = 290 };

    /// <summary>
    /// A block as the window prefab holds it: the cube, the client part, the top collider and, as
    /// the fourth child, the label.
    /// </summary>
    private static Window MakeBlock()
    {
        var window = new GameObject("Window").AddComponent<Window>();
        var cube = new GameObject("Cube").AddComponent<MeshRenderer>();
        cube.transform.SetParent(window.transform, false);
        // Child 0 is the cube, and it is also set in the private cubeRenderer field.
        SetField(window, "cubeRenderer", cube);
        window.clientTransform = new GameObject("Client").AddComponent<BoxCollider>().transform;
        window.clientTransform.SetParent(window.transform, false);
        new GameObject("box_top").AddComponent<BoxCollider>().transform.SetParent(window.transform, false);
        new GameObject("Label").AddComponent<TextMeshPro>().transform.SetParent(window.transform, false);
        return window;
    }

    [Fact]
    public void SetPostionAndScalePlacesAndScalesTheBlockUnderAFrontWindowOverItsTitleBar()
    {
        var window = MakeBlock();
        var cube = window.transform.GetChild(0);
        window.SetZOrder(3);

        // The front rect (50,80)-(700,150) overlaps the title bar, so the raw rect is the union: x
        // 50, y 80, width 700-50 = 650, height 300-80 = 220.
        window.SetPostionAndScale(new RECT { hWnd = (IntPtr)2, left = 50, top = 80, right = 700, bottom = 150 }, my, 9, client);
        window.SetText("Notepad");
        window.SetColor(Color.red);

        Assert.Equal(my, window.rect);
        Assert.Equal((50, 80, 650, 220), (window.rawX, window.rawY, window.rawWidth, window.rawHeight));
        // Top 100, bottom 300: Y 2 - 0.25 + 2; the stacking order is Z.
        Assert.Equal(new Vector3(225, 3.75f, 3), window.transform.position);
        Assert.Equal(new Vector3(1, 4, 10), cube.localScale);
        Assert.Equal(new Vector3(2, 0, -0.01f), cube.localPosition);
        // Client 480 of 500 gives 0.96; its collider takes the reciprocal, centred at z 100.
        Assert.Equal(new Vector3(0.96f, 1, 0.96f), window.clientTransform.localScale);
        Assert.Equal(new Vector3(-4, 0, 0.1f), window.clientTransform.localPosition);
        var clientBox = window.clientTransform.GetComponent<BoxCollider>();
        Assert.Equal((new Vector3(0, 0, 100), new Vector3(1 / 0.96f, 1, 1 / 0.96f)), (clientBox.center, clientBox.size));
        Assert.Equal((Vector3.zero, new Vector3(0, 0, 100)), (window.transform.Find("box_top").localPosition, window.transform.Find("box_top").GetComponent<BoxCollider>().center));
        Assert.Equal("Notepad", window.transform.GetChild(3).GetComponent<TextMeshPro>().text);
        Assert.Equal(Color.red, cube.GetComponent<MeshRenderer>().material.color);
    }

    [Fact]
    public void TheRawRectIsTheFrontWindowsWhenItMissesTheTitleBarAndTheBlocksOwnForTheSameWindow()
    {
        var window = MakeBlock();

        // Top 130 is below the title bar, so no union is formed and the raw rect is the front
        // window's own: 200, 130, width 200, height 370.
        window.SetPostionAndScale(new RECT { hWnd = (IntPtr)2, left = 200, top = 130, right = 400, bottom = 500 }, my, 0, client);
        Assert.Equal((200, 130, 200, 370), (window.rawX, window.rawY, window.rawWidth, window.rawHeight));

        // With init set, the block's own rect is used although the front rect overlaps the title
        // bar.
        window.SetPostionAndScale(new RECT { init = true, hWnd = (IntPtr)2, left = 50, top = 80, right = 700, bottom = 150 }, my, 0, client);
        Assert.Equal((100, 100, 500, 200), (window.rawX, window.rawY, window.rawWidth, window.rawHeight));

        // A handle equal to the block's window also gives the block's own rect.
        window.SetPostionAndScale(new RECT { hWnd = (IntPtr)1, left = 50, top = 80, right = 700, bottom = 150 }, my, 0, client);
        Assert.Equal((100, 100, 500, 200), (window.rawX, window.rawY, window.rawWidth, window.rawHeight));
    }

    [Fact]
    public void TheFrontWindowBlocksOnlyWhereItOverlapsTheTitleBarAndThenGivesTheUnion()
    {
        // Top 129 is the last title-bar row, so they overlap. The union spans 100 to 800 by 100 to
        // 300, with width 700, height 200 and the block's handle.
        Assert.True(RectUtil.CanPutWindowLayerBlocksTitleBarAndUnionToWindowLayer(
            new RECT { left = 500, top = 129, right = 800, bottom = 200 }, my, out var union));
        Assert.Equal(new RECT { hWnd = my.hWnd, left = 100, top = 100, right = 800, bottom = 300, width = 700, height = 200 }, union);

        // Below the title bar, above the window, and beside it.
        Assert.False(RectUtil.CanPutWindowLayerBlocksTitleBarAndUnionToWindowLayer(
            new RECT { left = 500, top = 130, right = 800, bottom = 200 }, my, out var none));
        // On refusal the out value is the default rect.
        Assert.Equal(default(RECT), none);
        // Bottom 100 only touches the window's top edge, and left 600 only its right edge; neither
        // counts as overlap.
        Assert.False(RectUtil.CanPutWindowLayerBlocksTitleBarAndUnionToWindowLayer(
            new RECT { left = 500, top = 0, right = 800, bottom = 100 }, my, out _));
        Assert.False(RectUtil.CanPutWindowLayerBlocksTitleBarAndUnionToWindowLayer(
            new RECT { left = 600, top = 100, right = 800, bottom = 200 }, my, out _));
    }

    [Fact]
    public void SetTextIgnoresAFourthChildWithoutALabel()
    {
        var window = MakeBlock();
        var label = window.transform.GetChild(3);
        label.SetParent(null);
        // A plain object now holds index 3, so child 3 has no TextMeshPro, and SetText leaves the
        // detached label empty without throwing.
        new GameObject("Frame").transform.SetParent(window.transform, false);

        window.SetText("Notepad");

        Assert.Equal("", label.GetComponent<TextMeshPro>().text);
    }
}
