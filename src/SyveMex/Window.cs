/*
 * Represents a native window, identified by hWnd and its RECT, as a Unity object.
 * SetPostionAndScale turns pixel rectangles into world units at 50 pixels per unit, places this
 * transform, scales the cube and the client child, and then resizes the child box colliders. It
 * also fills rawX, rawY, rawWidth and rawHeight from one of three rects: its own, the rect in
 * front of it, or a merged rect from RectUtil. zOrder is read as the z position during that call,
 * so SetZOrder must run before it to take effect.
 */
using System;
using Steamworks;
using TMPro;
using UnityEngine;

namespace SyveMex
{
    public class Window : MonoBehaviour
    {
        public IntPtr hWnd;
        public RECT rect;
        public TextMeshPro textMesh;
        public string title;
        public bool alive;

        public Material cubeMat;
        public int zOrder;

        public WindowType windowType;
        public int rawX, rawY;
        public int rawWidth, rawHeight;

        public WindowState windowState;

        public int uniqueID;
        public int pid;
        public bool isTaskbar;
        public string processName;
        public string className;

        [SerializeField] private MeshRenderer cubeRenderer;

        public Collider upCollider;
        public Collider leftCollider;
        public Collider rightCollider;


        public Transform clientTransform;

        private void Awake()
        {
        }

        public void SetPostionAndScale(RECT opponentRect, RECT myRect, float zPos, RECT cRect)
        {
            var w = myRect.right - myRect.left;
            var cw = cRect.right - cRect.left;
            var h = myRect.bottom - myRect.top;
            this.rect = myRect;

            //タイトルバー用の矩形の出力の一時代入
            RECT tRect;

            // A rect other than myRect is used only when both rects are past init, have different
            // handles and differ in at least one edge; otherwise myRect is used.
            if (opponentRect.init == false && myRect.init == false
                                           && (opponentRect.hWnd != myRect.hWnd &&
                                               (
                                                   opponentRect.left != myRect.left ||
                                                   opponentRect.top != myRect.top ||
                                                   opponentRect.right != myRect.right ||
                                                   opponentRect.bottom != myRect.bottom)))
            {
                var correction =
                    RectUtil.CanPutWindowLayerBlocksTitleBarAndUnionToWindowLayer(opponentRect, myRect, out var result);

                // When RectUtil returns false, the rect in front replaces this one entirely;
                // otherwise the merged result is used.
                if (correction == false)
                {
                    //前面矩形の外部矩形について処理する
                    tRect.left = opponentRect.left;
                    tRect.top = opponentRect.top;
                    // Here tRect's width and height fields hold the right and bottom edges, not
                    // sizes; the lines after the branch subtract left and top.
                    tRect.width = opponentRect.right;
                    tRect.height = opponentRect.bottom;
                }
                else
                {
                    tRect.left = result.left;
                    tRect.top = result.top;
                    tRect.width = result.right;
                    tRect.height = result.bottom;
                }
            }
            else
            {
                tRect.left = myRect.left;
                tRect.top = myRect.top;
                tRect.width = myRect.right;
                tRect.height = myRect.bottom;
            }

            rawX = tRect.left;
            rawY = tRect.top;
            // For example, left 100 and right 400 give a rawWidth of 300.
            rawWidth = tRect.width - tRect.left;
            rawHeight = tRect.height - tRect.top;

            // y is the window's vertical middle in units, less 0.25: top 100 and bottom 300 give 2
            // - 0.25 + 2 = 3.75.
            transform.position = new Vector3(h + 25,
                myRect.top / 50.0f - 0.25f - (myRect.top - myRect.bottom) / 2.0f / 50.0f, zOrder);

            var scale = new Vector3(1.0f,
                h / 50.0f,
                w / 50.0f);

            // This is client width over window width, for example 780/800 = 0.975; a zero-width
            // myRect makes it non-finite.
            clientTransform.localScale = new Vector3(cw / (float)w, 1.0f, cw / (float)w);
            clientTransform.localPosition = new Vector3(-h / 50.0f, 0,
                0.1f);


            cubeRenderer.transform.localScale = scale;
            cubeRenderer.transform.localPosition = new Vector3(h / 2.0f / 50.0f, 0, -0.01f);

            // A missing box_top, box_left or box_right child returns null from Find and is
            // skipped.
            SetColliderScale(clientTransform);
            SetColliderScale(this.transform.Find("box_top"));
            SetColliderScale(this.transform.Find("box_left"));
            SetColliderScale(this.transform.Find("box_right"));
        }

        private void SetColliderScale(Transform t)
        {
            if (t != null)
            {
                // The centre is a fixed 100 local units along z. With a localScale.x of 0.975,
                // size.x comes to about 1.026.
                t.GetComponent<BoxCollider>().center = new Vector3(0, 0, 100);
                // The collider's size is the reciprocal of t's scale, 0.96 to about 1.04, and t
                // itself keeps its place and scale. Fails if t has no BoxCollider.
                t.GetComponent<BoxCollider>().size = new Vector3(1 / t.localScale.x,
                    1 / t.localScale.y, 1 / t.localScale.z);
            }
        }

        public void SetPtr(IntPtr ptr)
        {
            this.hWnd = ptr;
        }

        public void SetZOrder(int z)
        {
            zOrder = z;
        }

        public void SetAlive(bool alive)
        {
            this.alive = alive;
        }

        public void SetRect(RECT r)
        {
            rect = r;
        }


        public void SetWindowType(WindowType type)
        {
            windowType = type;
        }

        public void SetWindowState(WindowState state)
        {
            windowState = state;
        }

        public void SetText(string str)
        {
            // GetChild(3) needs at least four children, or Unity throws. If the fourth child has
            // no TextMeshPro, the call leaves the text as it was.
            if (this.transform.GetChild(3).TryGetComponent<TextMeshPro>(out var text) == false)
            {
                return;
            }

            text.text = str;
        }

        public void SetColor(Color color)
        {
            this.cubeRenderer.material.color = color;
        }
    }
}
