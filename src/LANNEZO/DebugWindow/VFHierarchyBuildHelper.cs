/*
 * Shows the scene hierarchy as one indented text label on a draggable background. Create takes a
 * snapshot of every root GameObject and its descendants as VFHierarchyNode trees and returns a
 * single background builder. When the background is created, it renders the snapshot into a label
 * created as its child. The label's creation callback then resizes the background and moves the
 * parent panel's position, clip offset and scroll borders to fit the text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.DebugWindow
{
    /// <summary>
    /// ヒエラルキーをUIに表示する
    /// </summary>
    public class VFHierarchyBuildHelper : IVFDebugDisplayBuildHelper
    {
        private const string _Name = "ヒエラルキー";

        /// <summary>
        /// Root nodes of the latest snapshot; each GetHierarchy call replaces the whole list.
        /// </summary>
        private IList<VFHierarchyNode> NodeList;

        public VFHierarchyBuildHelper()
        {
        }

        /// <summary>
        /// Fixed title with no setter, unlike the field helpers' Name.
        /// </summary>
        public string Name
        {
            get { return _Name; }
        }

        /// <summary>
        /// Members are passed as NameAndDepth to the background and label builders.
        /// </summary>
        private enum Depth
        {
            VFHierarchyViewer,
            VFLabelBackground,
            VFHierarchyLabel
        }

        // ラベルバックグラウンドのサイズを表示するラベルに合わせて更新するデリゲート
        private delegate void SetParentTransform(int width, int height, Vector2 scale);

        /// <summary>
        /// The snapshot is taken here, but the label text is built later, when the background
        /// object is created, from whatever NodeList holds at that time.
        /// </summary>
        public IList<IVFGameObjectBuilder> Create()
        {
            GetHierarchy();

            IList<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();

            builderList.Add(CreateDebugWindowBuilder());

            return builderList;
        }

        private IVFGameObjectBuilder CreateDebugWindowBuilder()
        {
            var labelBackgroud = new VFGameObjectBuilder();
            labelBackgroud.NameAndDepth = (Enum)Depth.VFLabelBackground;
            labelBackgroud.Sprite = VFDebugAtlas.Rectangle;
            labelBackgroud.SpriteType = UIBasicSprite.Type.Sliced;
            // Starts at the config's full drawing size; the label's callback later resizes it to
            // the text.
            labelBackgroud.Width = (int)VFSettingManager.Config.Scale.DrawWidth;
            labelBackgroud.Height = (int)VFSettingManager.Config.Scale.DrawHeight;
            labelBackgroud.AddSetting += (gameObject) =>
            {
                // DragScrolViewを作り処理できるようにする
                gameObject.AddComponent<UIDragScrollView>();

                var uiSprite = gameObject.GetComponent<UISprite>();
                uiSprite.color = VFDebugWindowBuilder.BgColor;

                // labelBackgroud.Parentのパネルのサイズや座標をラベルのサイズに合わせて変更できるようにする
                SetParentTransform setTransParentTransform = (width, height, scale) =>
                {
                    // ラベルバックグラウンドのサイズを更新
                    uiSprite.SetDimensions((int)(width * scale.x), (int)(height * scale.y));

                    // labelBackgroud.Parentのパネルの親(VFScrollViewController)のTransformを更新
                    labelBackgroud.Parent.transform.localPosition
                        += new Vector3((width * scale.x - VFDebugWindowBuilder.ScrollViewWidth) / 2
                        , -(height * scale.y - VFDebugWindowBuilder.ScrollViewHeight) / 2);

                    // labelBackgroud.Parentのパネルを更新
                    UIPanel uiPanel = labelBackgroud.Parent.GetComponent<UIPanel>();
                    // Moving the parent by +d and the clip offset by -d keeps the clipped area in
                    // place while the content's corner lines up with the view's corner. A 1000 x
                    // 900 text in a 600 x 400 view moves the parent by (200, -250) and sets the
                    // clip offset to (-200, 250). The localPosition change above adds to the old
                    // value, so the delegate must run once per created background.
                    uiPanel.clipOffset = new Vector2(-(width * scale.x - VFDebugWindowBuilder.ScrollViewWidth) / 2
                        , (height * scale.y - VFDebugWindowBuilder.ScrollViewHeight) / 2);

                    // VFScrollViewControllerを更新
                    var parent = labelBackgroud.Parent.GetComponent<VFScrollViewController>();
                    // Each border lies half the view plus half the content away from the
                    // background's position; with the sizes above, top and bottom are y ± 650 and
                    // left and right are x ∓ 800.
                    parent.BorderTop = gameObject.transform.localPosition.y +
                        (VFDebugWindowBuilder.ScrollViewHeight + (height * scale.y)) / 2;
                    parent.BorderBottom = gameObject.transform.localPosition.y -
                        (VFDebugWindowBuilder.ScrollViewHeight + (height * scale.y)) / 2;
                    parent.BorderLeft = gameObject.transform.localPosition.x -
                        (VFDebugWindowBuilder.ScrollViewWidth + (width * scale.x)) / 2;
                    parent.BorderRight = gameObject.transform.localPosition.x +
                        (VFDebugWindowBuilder.ScrollViewWidth + (width * scale.x)) / 2;
                };

                // labelBackgroud.Parentのパネルのサイズや座標を更新するラベル(ヒエラルキー用)を生成
                CreateLabelBuilder(setTransParentTransform).Create(gameObject);
            };

            // labelBackgroud.Parent is read only inside the setting callback, so it has to be set
            // by the time the object is created.
            return labelBackgroud;
        }

        /// <summary>
        /// Renders the current NodeList when called. ResizeFreely lets the label take its text's
        /// full width and height, which the callback passes on with the object's scale to resize
        /// the background.
        /// </summary>
        private IVFGameObjectBuilder CreateLabelBuilder(SetParentTransform setTransParentTransform)
        {
            var value = new System.Text.StringBuilder();
            var labelBuilder = new VFLabelBuilder(gameObject =>
            {
                var uiLabel = gameObject.GetComponent<UILabel>();

                // labelBackgroud.Parentのパネルのサイズや座標をラベルのサイズに合わせて変更できるようにする
                setTransParentTransform((int)uiLabel.localSize.x, (int)uiLabel.localSize.y, gameObject.transform.localScale);
            });

            labelBuilder.NameAndDepth = (Enum)Depth.VFHierarchyLabel;
            ConcatNodeNameWithTab(NodeList, string.Empty, value);
            labelBuilder.Message = new VFMessage(value.ToString());

            labelBuilder.Alignment = NGUIText.Alignment.Left;
            labelBuilder.Effect = UILabel.Effect.None;
            labelBuilder.FontColor = Color.white;
            labelBuilder.FontSize = 22;
            labelBuilder.Overflow = UILabel.Overflow.ResizeFreely;
            
            return labelBuilder;
        }

        private void GetHierarchy()
        {
            NodeList = new List<VFHierarchyNode>();
            // FindObjectsOfType does not return inactive objects, so inactive roots are left out,
            // while inactive children are still reached through their parents' transforms.
            var objs = UnityEngine.Object.FindObjectsOfType(typeof(GameObject));


            // Walking backwards only reverses the order the call returned; the roots are not
            // sorted.
            for (int i = objs.Length - 1; i >= 0; i--)
            {
                var obj = (GameObject)objs[i];

                if (obj.transform.parent == null)
                {
                    NodeList.Add(new VFHierarchyNode(obj.name, InsertChildName(obj)));
                }
            }
        }

        /// <summary>
        /// Recurses depth first in child index order and never returns null; an empty list marks a
        /// leaf.
        /// </summary>
        private IList<VFHierarchyNode> InsertChildName(GameObject obj)
        {
            var nodeList = new List<VFHierarchyNode>();

            for (int i = 0; i < obj.transform.childCount; i++)
            {
                nodeList.Add(new VFHierarchyNode(obj.transform.GetChild(i).name, InsertChildName(obj.transform.GetChild(i).gameObject)));
            }

            return nodeList;
        }

        /// <summary>
        /// Writes one line per node, with four more spaces per level. A root Main with child
        /// Camera, whose child is UI, gives "Main\n    Camera\n        UI\n". A null Children list
        /// is treated like an empty one.
        /// </summary>
        private void ConcatNodeNameWithTab(IList<VFHierarchyNode> nodeList, string paragraph, System.Text.StringBuilder sb)
        {
            foreach (var node in nodeList)
            {
                sb.Append(paragraph);
                sb.Append(node.NodeName);
                sb.Append("\n");
                if (node.Children == null)
                {
                    continue;
                }
                ConcatNodeNameWithTab(node.Children, paragraph + "    ", sb);
            }
        }
    }

    /// <summary>
    /// Name and children are set only by the constructor, which keeps the given list reference.
    /// </summary>
    public class VFHierarchyNode
    {
        public VFHierarchyNode(string nodeName, IList<VFHierarchyNode> children)
        {
            this.NodeName = nodeName;
            this.Children = children;
        }

        public string NodeName
        {
            get;
            private set;
        }

        public IList<VFHierarchyNode> Children
        {
            get;
            private set;
        }
    }
}
