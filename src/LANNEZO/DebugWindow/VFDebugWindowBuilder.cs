/*
 * Builds a draggable debug button that opens and closes a window. The window first shows a menu
 * with one button per DebugDisplayList entry. Choosing an entry replaces the menu with that
 * entry's content, plus back and update buttons. Three flags hold the state: IsDebugWindowDisplay,
 * IsMenu and IsUpdate. Every scroll view and extra button checks them in its IsDestroy predicate
 * and removes itself when they change, and AfterDestroy rebuilds content after an update.
 * WindowTone and DebugDisplayList must be set before the panel's setting runs, because the button
 * and menu builders read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.DebugWindow
{
    public class VFDebugWindowBuilder : VFPanelBuilder
    {
        /// <summary>
        /// The value is 80% of the configured base height. It is shared by the scroll view and the
        /// window background, so the two match in size.
        /// </summary>
        public static readonly int ScrollViewHeight =
            (int)(VFSettingManager.Config.BaseHeight * 0.8f);

        public static readonly int ScrollViewWidth =
            (int)(VFSettingManager.Config.BaseWidth * 0.8f);

        /// <summary>
        /// Black at 80% opacity, applied to the window background sprite.
        /// </summary>
        public static readonly Color BgColor = new Color(0f, 0f, 0f, 0.8f);

        /// <summary>
        /// Shadow offset for the white labels, 2 units in x and y.
        /// </summary>
        private static readonly Vector2 ShadowDistance = new Vector2(2f, 2f);

        /// <summary>
        /// Size of each square control in the top row. The debug, collider, update and back buttons
        /// sit at x = 0, 90, 180 and 270.
        /// </summary>
        public const int DebugButtonHeight = 90;
        public const int DebugButtonWidth = 90;

        public List<IVFDebugDisplayBuildHelper> DebugDisplayList { get; set; }

        public VFDebugWindowTone WindowTone { get; set; }

        /// <summary>
        /// True while the window is open. Each click on the debug button flips it.
        /// </summary>
        bool IsDebugWindowDisplay;
        /// <summary>
        /// True while the menu is shown, and false while a chosen entry's display is shown.
        /// </summary>
        bool IsMenu;
        /// <summary>
        /// Set by the update button. The display's scroll view destroys itself on seeing it, and
        /// its AfterDestroy clears the flag and rebuilds.
        /// </summary>
        bool IsUpdate;

        /// <summary>
        /// Whether scene box colliders are enabled. The collider button flips it and the collider
        /// label reads it.
        /// </summary>
        bool HasCollider = true;

        /// <summary>
        /// The entry last chosen from the menu. It is rebuilt on update, and also when the debug
        /// button is re-created while this display is open.
        /// </summary>
        IVFDebugDisplayBuildHelper DisplayObject;

        public VFDebugWindowBuilder(Action<GameObject> callback = null) : base(callback)
        {
            // Adds the debug button to the panel whenever the panel's setting runs.
            BuilderSetting += DebugBuilderSetting;

            // Opening the window starts on the menu.
            IsMenu = true;
        }

        void DebugBuilderSetting(GameObject gameObject)
        {
            CreateButtonBuilder()
                .Create(gameObject);
        }

        IList<IVFGameObjectBuilder> CreateButtons()
        {
            var result = new List<IVFGameObjectBuilder>();

            // Stacks the menu buttons 100 units apart, centered on y = 0. For three entries, y
            // runs 100, 0, then -100.
            var y = 50 * (DebugDisplayList.Count - 1);
            foreach (var debugDisplay in DebugDisplayList)
            {
                result.Add(CreatMenuButtonBuilder(debugDisplay, y));

                y -= 100;
            }

            return result;
        }

        IVFGameObjectBuilder CreateScrollViewBuilder(IList<IVFGameObjectBuilder> builderList)
        {
            // Shifts the view right of and below the debug button it is created under. For an 800
            // by 600 view, the center lands at (355, -345).
            var posX = (ScrollViewWidth - DebugButtonWidth) / 2;
            var posY = -(ScrollViewHeight + DebugButtonHeight) / 2;

            // Captures IsMenu at build time, so the view can tell later that the mode has switched
            // away from the one it shows.
            var judgeDestroy = IsMenu;

            var builder = new VFScrollViewBuilder()
            {
                Name = Name,
                Depth = Depth,
                Movement = UIScrollView.Movement.Unrestricted,
                DragEffect = UIScrollView.DragEffect.Momentum,
                LocalPosition = new VFPosition(posX, posY, 0),
                Width = ScrollViewWidth,
                Height = ScrollViewHeight,
                MarginTop = ScrollViewHeight,
                MarginBottom = ScrollViewHeight,
            };

            builder.Children.AddRange(builderList);

            // The view is destroyed when the window closes, when the mode no longer matches the
            // captured one, or when an update is requested.
            builder.IsDestroy += () => IsDebugWindowDisplay == false ||
                judgeDestroy != IsMenu ||
                IsUpdate;

            builder.AfterDestroy += () =>
            {
                // Only an update-triggered destroy rebuilds. Closing the window or switching modes
                // just removes the view.
                if(IsUpdate == false)
                {
                    return;
                }

                // Clearing the flag before rebuilding matters. Otherwise the new view's own
                // IsDestroy would fire at once and loop.
                IsUpdate = false;

                // Rebuilds the current entry's display under the same parent the old view had.
                CreateScrollViewBuilder(DisplayObject.Create())
                    .Create(builder.Parent);
            };


            return builder;
        }

        IVFGameObjectBuilder CreateDebugWindowBuilder()
        {
            var builder = new VFGameObjectBuilder()
            {
                NameAndDepth = VFDebugWindowDepth.VFDebugWindow,
                Sprite = VFDebugAtlas.Rectangle,
                SpriteType = UIBasicSprite.Type.Sliced,
                Width = ScrollViewWidth,
                Height = ScrollViewHeight,
                HasBoxCollider = false
            };

            // Tints the background sprite with BgColor once the object exists.
            builder.AddSetting += gameObject =>
            {
                var sprite = gameObject.GetComponent<UISprite>();

                sprite.color = BgColor;
            };

            return builder;
        }

        /// <summary>
        /// Names and depths for the window's parts, passed as NameAndDepth.
        /// </summary>
        enum VFDebugWindowDepth
        {
            VFDebugWindow,
            VFDebugButton,
            VFDebugLabel
        }

        IVFGameObjectBuilder CreateButtonBuilder()
        {
            // Holds the created button, so that OnClick, which runs later, can place the window
            // under it.
            GameObject debugButton = null;

            var builder = new VFButtonBuilder(gameObject =>
            {
                debugButton = gameObject;

                // When the button is re-created while the window is open, this restores what was
                // showing: either the menu, or the chosen display with its back and update
                // buttons.
                if (IsDebugWindowDisplay && IsMenu)
                {
                    var buildObjList = new List<IVFGameObjectBuilder>();

                    buildObjList.Add(CreateDebugWindowBuilder());
                    buildObjList.AddRange(CreateButtons());

                    CreateScrollViewBuilder(buildObjList)
                        .Create(debugButton);
                }
                else if (IsDebugWindowDisplay && DisplayObject != null)
                {

                    CreateScrollViewBuilder(DisplayObject.Create())
                        .Create(gameObject);

                    CreatBackButtonBuilder()
                        .Create(gameObject);

                    CreatUpdateButtonBuilder()
                        .Create(gameObject);
                }
            })
            {
                // Starts at the shared position, so a rebuilt button keeps the spot it was dragged
                // to.
                NameAndDepth = VFDebugWindowDepth.VFDebugButton,
                LocalPosition = VFDebugWindowManager.CurrentPosition,
                Sprite = VFDebugAtlas.Rectangle,
                SpriteType = UIBasicSprite.Type.Sliced,
                Width = DebugButtonWidth,
                Height = DebugButtonHeight,
                Children =
                {
                    CreateButtonLabelBuilder(),
                    CreateColliderButtonBuilder()
                },
                Normal = WindowTone.DebugButtonColor,
                Hover = WindowTone.DebugButtonColor,
                Pressed = WindowTone.DebugButtonPressedColor,
            };

            builder.OnDrag += positionList => {
                // At least two drag samples are needed to get a movement step.
                if (positionList == null || positionList.Count <= 1)
                {
                    return;
                }

                var size = positionList.Count - 1;

                // Moves the shared position by the step between the last two samples. For example,
                // samples (10, 5) then (14, 2) move it by (4, -3).
                var prev = positionList[size - 1];
                var current = positionList[size];

                var distance = current.X - prev.X;
                var distanceY = current.Y - prev.Y;

                VFDebugWindowManager.CurrentPosition.X += distance;
                VFDebugWindowManager.CurrentPosition.Y += distanceY;
            };

            // Feeds the shared position back, so the button follows the drag.
            builder.UpdatePosition += () => VFDebugWindowManager.CurrentPosition;

            builder.OnClick += () => {
                // Closing needs no extra work, because every view and every back or update button
                // destroys itself once IsDebugWindowDisplay is false.
                IsDebugWindowDisplay = !IsDebugWindowDisplay;
                
                if (IsDebugWindowDisplay)
                {
                    // Opening always returns to the menu, even if a display was shown before the
                    // window closed.
                    IsMenu = true;

                    var buildObjList = new List<IVFGameObjectBuilder>();

                    buildObjList.Add(CreateDebugWindowBuilder());
                    buildObjList.AddRange(CreateButtons());

                    CreateScrollViewBuilder(buildObjList)
                        .Create(debugButton);

                }
            };

            return builder;
        }

        IVFGameObjectBuilder CreateColliderButtonBuilder()
        {
            // Holds the created button, so the click handler can re-enable this button's own
            // collider.
            GameObject colliderButton = null;

            var builder = new VFButtonBuilder(gameObject =>
            {
                colliderButton = gameObject;
            })
            {
                NameAndDepth = VFDebugWindowDepth.VFDebugButton,
                Sprite = VFDebugAtlas.Rectangle,
                SpriteType = UIBasicSprite.Type.Sliced,
                Width = DebugButtonWidth,
                Height = DebugButtonHeight,
                Children =
                {
                    CreateColliderLabelBuilder(),
                },
                Normal = WindowTone.ColliderButtonColor,
                Hover = WindowTone.ColliderButtonColor,
                Pressed = WindowTone.ColliderButtonPressedColor,
                LocalPosition = new VFPosition(DebugButtonWidth, 0, 0),
            };

            // This button sits one button width right of the debug button and shows the action its
            // next click performs.
            builder.OnClick += () =>
            {
                HasCollider = !HasCollider;
                // Toggles every active BoxCollider under this button's parent, the debug button,
                // including the debug button's own collider and this one.
                var colliderList = builder.Parent.GetComponentsInChildren<BoxCollider>();

                foreach(var c in colliderList)
                {
                    c.enabled = HasCollider; 
                }

                // Keeps this button clickable after disabling, so that it can turn the colliders
                // back on.
                colliderButton.GetComponent<BoxCollider>().enabled = true;
            };

            return builder;
        }

        IVFGameObjectBuilder CreatMenuButtonBuilder(IVFDebugDisplayBuildHelper buildHelper, float posY)
        {
            var builder = new VFButtonBuilder()
            {
                NameAndDepth = VFDebugWindowDepth.VFDebugButton,
                Sprite = VFDebugAtlas.Rectangle,
                SpriteType = UIBasicSprite.Type.Sliced,
                Width = 200,
                Height = 70,
                Children =
                {
                    CreateMenuLabelBuilder(buildHelper.Name),
                },
                Normal = Color.white,
                Hover = Color.white,
                Pressed = Color.gray,
                LocalPosition = new VFPosition(0, posY, 0),
            };

            // This sets IsMenu to false before building anything. That makes the menu's view,
            // which captured true, remove itself, and lets the new display view capture false.
            builder.OnClick += () =>
            {
                IsMenu = false;
                DisplayObject = buildHelper;
                // builder.Parent is the menu's scroll view, whose parent is the debug button. The
                // display, back button and update button are all placed there.
                CreateScrollViewBuilder(buildHelper.Create())
                    .Create(builder.Parent.transform.parent.gameObject);

                CreatBackButtonBuilder()
                    .Create(builder.Parent.transform.parent.gameObject);

                CreatUpdateButtonBuilder()
                    .Create(builder.Parent.transform.parent.gameObject);
            };

            return builder;
        }

        IVFGameObjectBuilder CreatUpdateButtonBuilder()
        {
            // Placed two button widths right of the debug button.
            var builder = new VFButtonBuilder()
            {
                NameAndDepth = VFDebugWindowDepth.VFDebugButton,
                Sprite = VFDebugAtlas.Rectangle,
                SpriteType = UIBasicSprite.Type.Sliced,
                Width = DebugButtonWidth,
                Height = DebugButtonHeight,
                LocalPosition = new VFPosition(DebugButtonWidth * 2, 0, 0),
                Children =
                {
                    CreateUpdateLabelBuilder(),
                },
                Normal = WindowTone.UpdateButtonColor,
                Hover = WindowTone.UpdateButtonColor,
                Pressed = WindowTone.UpdateButtonPressedColor,
            };

            // The button exists only while an entry's display is open.
            builder.IsDestroy += () => IsMenu || IsDebugWindowDisplay == false;

            builder.OnClick += () =>
            {
                // Only raises the flag. The display's scroll view notices it through IsDestroy and
                // rebuilds itself in AfterDestroy.
                IsUpdate = true;
            };

            return builder;
        }

        IVFGameObjectBuilder CreatBackButtonBuilder()
        {
            // Placed three button widths right of the debug button.
            var builder = new VFButtonBuilder()
            {
                NameAndDepth = VFDebugWindowDepth.VFDebugButton,
                Sprite = VFDebugAtlas.Rectangle,
                SpriteType = UIBasicSprite.Type.Sliced,
                Width = DebugButtonWidth,
                Height = DebugButtonHeight,
                LocalPosition = new VFPosition(DebugButtonWidth * 3, 0, 0),
                Children =
                {
                    CreateBackLabelBuilder(),
                },
                Normal = WindowTone.BackButtonColor ,
                Hover = WindowTone.BackButtonColor,
                Pressed = WindowTone.BackButtonPressedColor,
            };

            // Like the update button, this exists only while an entry's display is open.
            builder.IsDestroy += () => IsMenu || IsDebugWindowDisplay == false;

            builder.OnClick += () =>
            {
                // Setting IsMenu first makes this button, the update button and the display view
                // destroy themselves. It also lets the new menu view capture IsMenu as true.
                IsMenu = true;

                var buildObjList = new List<IVFGameObjectBuilder>();

                buildObjList.Add(CreateDebugWindowBuilder());
                buildObjList.AddRange(CreateButtons());

                CreateScrollViewBuilder(buildObjList)
                    .Create(builder.Parent);
            };

            return builder;
        }

        IVFGameObjectBuilder CreateButtonLabelBuilder()
        {
            var builder = new VFLabelBuilder()
            {
                NameAndDepth = VFDebugWindowDepth.VFDebugLabel,
                Width = DebugButtonWidth,
                Height = DebugButtonHeight,
                Effect = UILabel.Effect.Shadow,
                EffectColor = WindowTone.LabelShadowColor,
                Alignment = NGUIText.Alignment.Center,
                Overflow = UILabel.Overflow.ClampContent,
                FontColor = Color.white,
                Message = new VFMessage("デバッグ\nボタン"),
                FontSize = 20,
            };

            // Applies ShadowDistance to the label after creation.
            builder.AddSetting += gameObject =>
            {
                var label = gameObject.GetComponent<UILabel>();

                label.effectDistance = ShadowDistance;
            };

            return builder;
        }

        IVFGameObjectBuilder CreateMenuLabelBuilder(string label)
        {
            // Black text with no shadow, sized to the 200 by 70 menu button and showing the
            // entry's name.
            var builder = new VFLabelBuilder()
            {
                NameAndDepth = VFDebugWindowDepth.VFDebugLabel,
                Width = 200,
                Height = 70,
                Effect = UILabel.Effect.None,
                Alignment = NGUIText.Alignment.Center,
                Overflow = UILabel.Overflow.ClampContent,
                FontColor = Color.black,
                Message = new VFMessage(label),
                FontSize = 18,
            };

            return builder;
        }

        IVFGameObjectBuilder CreateColliderLabelBuilder()
        {
            // The collider state the label last showed. It starts true to match HasCollider's
            // initial value.
            bool hasCollider = true;

            var builder = new VFLabelBuilder()
            {
                NameAndDepth = VFDebugWindowDepth.VFDebugLabel,
                Width = DebugButtonWidth,
                Height = DebugButtonHeight,
                Effect = UILabel.Effect.Shadow,
                EffectColor = WindowTone.LabelShadowColor,
                Alignment = NGUIText.Alignment.Center,
                Overflow = UILabel.Overflow.ClampContent,
                FontColor = Color.white,
                Message = new VFMessage("Colliderを\n[b]無効[/b]\nにする"),
                FontSize = 20,
            };

            builder.AddSetting += gameObject =>
            {
                var label = gameObject.GetComponent<UILabel>();

                label.effectDistance = ShadowDistance;
            };

            // Returning null leaves the text unchanged. A new message is produced only when
            // HasCollider has changed since the last check, and it names the action the next click
            // performs.
            builder.UpdateText += () =>
            {
                if (HasCollider == hasCollider)
                {
                    return null;
                }

                hasCollider = HasCollider;
                if (HasCollider)
                {
                    return new VFMessage("Colliderを\n[b]無効[/b]\nにする");
                }

                return new VFMessage("Colliderを\n[b]有効[/b]\nにする");
            };

            return builder;
        }

        IVFGameObjectBuilder CreateUpdateLabelBuilder()
        {
            var builder = new VFLabelBuilder()
            {
                NameAndDepth = VFDebugWindowDepth.VFDebugLabel,
                Width = DebugButtonWidth,
                Height = DebugButtonHeight,
                Effect = UILabel.Effect.Shadow,
                EffectColor = WindowTone.LabelShadowColor,
                Alignment = NGUIText.Alignment.Center,
                Overflow = UILabel.Overflow.ClampContent,
                FontColor = Color.white,
                Message = new VFMessage("更新"),
                FontSize = 20,
            };

            builder.AddSetting += gameObject =>
            {
                var label = gameObject.GetComponent<UILabel>();

                label.effectDistance = ShadowDistance;
            };

            return builder;
        }

        IVFGameObjectBuilder CreateBackLabelBuilder()
        {
            // This label is 130 by 25, smaller than the 90 by 90 button it sits on, unlike the
            // other button labels.
            var builder = new VFLabelBuilder()
            {
                NameAndDepth = VFDebugWindowDepth.VFDebugLabel,
                Width = 130,
                Height = 25,
                Effect = UILabel.Effect.Shadow,
                EffectColor = WindowTone.LabelShadowColor,
                Alignment = NGUIText.Alignment.Center,
                Overflow = UILabel.Overflow.ClampContent,
                FontColor = Color.white,
                Message = new VFMessage("戻る"),
                FontSize = 20,
            };

            builder.AddSetting += gameObject =>
            {
                var label = gameObject.GetComponent<UILabel>();

                label.effectDistance = ShadowDistance;
            };

            return builder;
        }
    }
}
