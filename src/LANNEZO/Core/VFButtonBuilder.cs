/*
 * Builds a button on top of the sprite and collider setup of VFGameObjectBuilder. Its
 * ButtonSetting runs after that setup and adds a tinted UIButton, with state colours defaulting to
 * the configured ones. It then adds a VFButtonController that holds this builder.
 */
using UnityEngine;
using System;

namespace LANNEZO.Core
{
    public class VFButtonBuilder : VFGameObjectBuilder
    {
        public VFButtonBuilder(Action<GameObject> callback = null) : base(callback)
        {
            BuilderSetting += ButtonSetting;
            Normal = VFSettingManager.Config.ButtonNormalColor;
            Hover = VFSettingManager.Config.ButtonHoverColor;
            Pressed = VFSettingManager.Config.ButtonPressedColor;
            Disabled = VFSettingManager.Config.ButtonDisabledColor;
        }
        public IVFResourceSE SE { get; set; }
        
        public Action OnClick { get; set; }
        
        public Func<bool> IsEnabled { get; set; }
        
        public Color? Normal { get; set; }
        
        public Color? Hover { get; set; }
        
        public Color? Pressed { get; set; }
        
        public Color? Disabled { get; set; }

        private void ButtonSetting(GameObject gameObject)
        {
            VFBuildHelper.AddUIButton(gameObject, Normal, Hover, Pressed, Disabled);

            VFButtonController controller = gameObject.AddComponent<VFButtonController>();
            // The controller receives the builder itself, so later changes to the builder's
            // properties are visible through it.
            controller.ButtonBuilder = this;
        }
    }
}
