/*
 * Builds the small badge overlays for the event my-page: an attention mark for ranking, a stamina
 * badge with a count label, and a fever badge made of two icons, one of which keeps fading in and
 * out. Each method returns a new builder description rather than a live object, so the scene adds
 * these as children of its own buttons. Values read from the session, such as stamina, are taken
 * when the method runs, not when the badge is later shown.
 */
using UnityEngine;
using LANNEZO.Core;

public class EventMyPageBadgeBuildHelper
{
    public static IVFGameObjectBuilder CreateRankingBadge()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = EventMyPageScene.ControlDepth.RankingBadge,

            Sprite = EventMypageAtlas.Attention,
            LocalPosition = new VFPosition(68f, 16f),
        };
    }

    public static IVFGameObjectBuilder CreateStaminaBadge()
    {
        // The label child is built right here, so the stamina text and font size are fixed at the
        // moment CreateStaminaBadge is called.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = EventMyPageScene.ControlDepth.StaminaBadge,

            Sprite = EventMypageAtlas.Badge,
            ChangeColor = Color.black,
            LocalPosition = new VFPosition(44f, 34f),
            Children = { CreateStaminaBadgeLabelBuilder() }
        };
    }

    public static IVFGameObjectBuilder CreateFeverBadge()
    {
        // The base has no sprite of its own; it only places its two icon children, which share its
        // position.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = EventMyPageScene.ControlDepth.FeverBadgeBase,

            Position = new VFPosition(140.5f, -89),
            Children = {
                CreateFeverIconBadgeOn(),
                CreateFeverIconBadgeOff()
            }
        };
    }

    private static IVFGameObjectBuilder CreateFeverIconBadgeOn()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = EventMyPageScene.ControlDepth.FeverBadgeIcon01,

            Sprite = EventMypageAtlas.FeverIcon1,

            HasBoxCollider = false,
        };
    }

    /// <summary>
    /// Same sprite slot as the "on" icon but with a second sprite plus an alpha tween, so the two
    /// icons alternate visually.
    /// </summary>
    private static IVFGameObjectBuilder CreateFeverIconBadgeOff()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = EventMyPageScene.ControlDepth.FeverBadgeIcon02,

            Sprite = EventMypageAtlas.FeverIcon2,

            HasBoxCollider = false,

            AddSetting = gameObject =>
            {
                // PingPong makes alpha run from 1 to 0 over 0.8 s and then back again, repeating,
                // so this icon keeps fading over the static first icon.
                TweenAlpha tweenAlpha = gameObject.AddComponent<TweenAlpha>();
                tweenAlpha.duration = 0.8f;
                tweenAlpha.from = 1f;
                tweenAlpha.to = 0f;
                tweenAlpha.style = UITweener.Style.PingPong;
            },
        };
    }

    private static IVFGameObjectBuilder CreateStaminaBadgeLabelBuilder()
    {
        // Text and font size are chosen by the branch below, so the label shows either a number or
        // "MAX".
        string staminaString;
        var labelBuilder = new VFLabelBuilder()
        {
            NameAndDepth = EventMyPageScene.ControlDepth.StaminaBadgeLabel,

            LocalPosition = new VFPosition(0, 0),
        };

        // At or above the event's max stamina the label reads "MAX" at size 15; for example
        // stamina 5 with a max of 5 gives "MAX", while 4 gives "4" at size 17.
        if (SessionManager.UserStatus.Stamina >= SessionManager.EventAppealTime.EventMaxStamina)
        {
            staminaString = "MAX";
            labelBuilder.FontSize = 15;
        }
        else
        {
            staminaString = SessionManager.UserStatus.Stamina.ToString();
            labelBuilder.FontSize = 17;
        }

        labelBuilder.Message = new VFMessage(staminaString);
        labelBuilder.FontColor = Color.white;

        return labelBuilder;
    }
}
