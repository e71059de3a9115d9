/*
 * Builds the builders for the badges on the my page screen: two menu NEW badges, a present box
 * count badge, a stamina badge, two fever icon badges and a badge described by a MyPageBadgeDto.
 * Each public factory returns a configured builder whose callbacks read SessionManager state each
 * time they run, so the badge follows the session without being rebuilt. The present and stamina
 * badges each add a label child from a private helper. Each helper keeps the last shown value in a
 * closure and compares it on every text update. The base image of those two badges is either a
 * season texture or an atlas sprite, chosen once when the factory runs.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Has only static factories and no fields, and every call returns a new builder.
/// </summary>
public class MyPageBadgeHelper
{
    /// <summary>
    /// マイページのメニューの新規バッジ
    /// </summary>
    public static IVFGameObjectBuilder CreateMyPageMenuNewBadge()
    {
        // Uses the same sprite, size and animation as the change-route badge further down. Only
        // the local x differs: 10 here against 103 there.
        return new VFGameObjectBuilder(null)
        {
            NameAndDepth = MyPageScene.MenuBaseDepth.NewsBadge,
            Sprite = StoryMapAtlas.NewIcon,
            Height = 30,
            Width = 30,
            LocalPosition = new VFPosition(10, 13, 0),
            Animation = new MypageAttentionBalloonAnimation()
        };
    }
    
    /// <summary>
    /// プレゼントボックスに受け取れるプレゼントが存在しているバッジ
    /// </summary>
    public static IVFGameObjectBuilder CreatePresentReceivableBadge()
    {
        // The constructor callback takes a GameObject and sets its UIWidget pivot to bottom-left,
        // so that object must have a UIWidget component.
        VFGameObjectBuilder builder = new VFGameObjectBuilder(delegate(GameObject gameObject)
        {
            UIWidget widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.BottomLeft;
        });

        builder.NameAndDepth = MyPageScene.MenuBaseDepth.PresentBoxBadgeBase;
        builder.Animation = new MypageAttentionBalloonAnimation();

        // The season check runs once, here, so a later season change does not swap the base image
        // of this builder.
        if(SessionManager.Story.IsDoubtTwoSeason)
        {
            builder.Texture = DoubtTwoMyPageTexture.AttentionBase;
        }
        else
        {
            builder.Sprite = MyPageAtlas.BadgeBaseIcon;
        }

        builder.LocalPosition = new VFPosition(55, 25f, 0);
        builder.Children.Add(CreatePresentBadgeLabelBuilder());
        // Returns a zero scale exactly when the receivable count is zero. Any positive count gives
        // unit scale, including counts the label caps at five.
        builder.UpdateScale += delegate()
        {
            if(SessionManager.MyPage.StockReceivableCount == 0)
            {
                return Vector3.zero;
            }
            else
            {
                return Vector3.one;
            }
        };

        return builder;
    }

    /// <summary>
    /// スタミナバッジ
    /// </summary>
    public static IVFGameObjectBuilder CreateStaminaBadge()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = MyPageScene.ForegroundDepth.StaminaBadgeBase;

        // Uses the same once-only season choice as the present badge, but the depth comes from
        // ForegroundDepth rather than MenuBaseDepth.
        if(SessionManager.Story.IsDoubtTwoSeason)
        {
            builder.Texture = DoubtTwoMyPageTexture.AttentionBase;
        }
        else
        {
            builder.Sprite = MyPageAtlas.BadgeBaseIcon;
        }

        builder.ChangeColor = Color.black;
        builder.LocalPosition = new VFPosition(40, 40, 0);
        builder.Children.Add(CreateStaminaBadgeLabelBuilder());
        
        // Zero scale only at exactly zero stamina. Every other value, including a negative one,
        // gives unit scale.
        builder.UpdateScale += delegate()
        {
            if(SessionManager.UserStatus.Stamina == 0)
            {
                return Vector3.zero;
            }
            else
            {
                return Vector3.one;
            }
        };

        return builder;
    }

    /// <summary>
    /// 「アピールタイム」中の左下に表示されているフィーバー表示用のバッジ(アイコン有りver)
    /// </summary>
    public static IVFGameObjectBuilder CreateFeverIconBadgeOn()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = MyPageScene.ForegroundDepth.FeverIconBadgeOn;
        builder.Sprite = MyPageAtlas.AppealTimeFeverIcon1;
        // Both fever badges share this Position value, while the other badges set LocalPosition.
        // The icon variant adds no tween and no collider.
        builder.Position = new VFPosition(140.5f, -89, 0);
        builder.HasBoxCollider = false;

        return builder;
    }
    
    /// <summary>
    /// 「アピールタイム」中の左下に表示されているフィーバー表示用のバッジ(アイコン無しver)
    /// </summary>
    public static IVFGameObjectBuilder CreateFeverIconBadgeOff()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = MyPageScene.ForegroundDepth.FeverIconBadgeOff;
        builder.Sprite = MyPageAtlas.AppealTimeFeverIcon2;
        builder.Position = new VFPosition(140.5f, -89, 0);
        builder.HasBoxCollider = false;
        // Adds a tween that fades alpha from 1 to 0 over 0.8 seconds and, with the PingPong style,
        // back again, repeating.
        builder.AddSetting += delegate(GameObject gameObject)
        {
            TweenAlpha tweenAlpha = gameObject.AddComponent<TweenAlpha>();
            tweenAlpha.duration = 0.8F;
            tweenAlpha.from = 1;
            tweenAlpha.to = 0;
            tweenAlpha.style = UITweener.Style.PingPong;
        };

        return builder;
    }

    /// <summary>
    /// NEWバッジ
    /// </summary>
    public static IVFGameObjectBuilder CreateNewBadge(MyPageBadgeDto dto)
    {
        // Stays null until the AddSetting callback runs. From then on it holds the UITexture of
        // the built object.
        UITexture badgeTexture = null;

        VFGameObjectBuilder builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = MyPageScene.ForegroundDepth.MyPageBadge;
        builder.Animation = new MypageAttentionBalloonAnimation();
        builder.Position = new VFPosition(0, 0, 0);
        builder.Width = 37;
        builder.Height = 37;
        builder.Texture = new VFTexture("TransparencyBG.png", null, null);
        // Reads the UITexture from the built object and starts a coroutine on the scene controller
        // to draw the image at dto.BadgeFilePath. The texture's own height and width are passed as
        // the size.
        builder.AddSetting += delegate(GameObject gameObject)
        {
            string filePath = dto.BadgeFilePath;
            badgeTexture = gameObject.GetComponent<UITexture>();
            VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImageWithSize(filePath, badgeTexture, null, badgeTexture.height, badgeTexture.width));
        };
        // Reads dto.BadgePosition on every call, so changes to that same dto object move the
        // badge.
        builder.UpdatePosition += delegate()
        {
            return dto.BadgePosition;
        };
        builder.UpdateScale += delegate()
        {
            // The season is compared on every call here, unlike the once-only checks above. The
            // badge stays at zero scale until the matching scene reports that its slide effect has
            // ended.
            if(SessionManager.Story.SeasonId == SeasonId.DoubtTwo)
            {
                return DoubtTwoMyPageScene.IsSlideEffectEnd ?  Vector3.one : Vector3.zero;
            }
            else
            {
                return MyPageScene.IsSlideEffectEnd ? Vector3.one : Vector3.zero;
            }
        };

        return builder;
    }

    /// <summary>
    /// プレゼントボックス数値表示用ラベル
    /// </summary>
    private static IVFGameObjectBuilder CreatePresentBadgeLabelBuilder()
    {
        // The UpdateText closure captures this value and overwrites it, so later it holds the
        // count last shown, not the count at build time.
        var receivableCount = SessionManager.MyPage.StockReceivableCount;

        string presentCount;

        VFLabelBuilder builder = new VFLabelBuilder(null);
        builder.NameAndDepth = MyPageScene.MenuBaseDepth.PresentBoxBadgeLabel;
        builder.LocalPosition = new VFPosition(20, 17f, 0);
       
        // Counts above five are capped in the text. For example, 7 gives "5+", 5 gives "5" and 0
        // gives "0".
        if(receivableCount > 5)
        {
            presentCount = "5+";
        }
        else
        {
            presentCount = receivableCount.ToString();
        }

        builder.Message = new VFMessage(presentCount);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 17;
        builder.FontColor = Color.black;
        builder.UpdateText += delegate()
        {
            // Returns null while the count matches the cached one, and builds a new message only
            // when it has changed.
            if (receivableCount == SessionManager.MyPage.StockReceivableCount)
            {
                return null;
            }
            else
            {
                receivableCount = SessionManager.MyPage.StockReceivableCount;

                if(receivableCount > 5)
                {
                    presentCount = "5+";
                }
                else
                {
                    presentCount = receivableCount.ToString();
                }

                return new VFMessage(presentCount);
            }
        };

        return builder;
    }

    /// <summary>
    /// スタミナバッジ数値表示用ラベル
    /// </summary>
    private static IVFGameObjectBuilder CreateStaminaBadgeLabelBuilder()
    {
        // The UpdateText closure captures and updates this value, just as the present label does
        // with its count.
        var stamina = SessionManager.UserStatus.Stamina;
        string staminaCount;

        var builder = new VFLabelBuilder(null);
        builder.NameAndDepth = MyPageScene.ForegroundDepth.StaminaBadgeLabel;
        builder.LocalPosition = new VFPosition(0, 0, 0);

        // Stamina at or above MaxStamina shows "MAX" at size 15. For example, with a maximum of
        // 10, both 10 and 12 show "MAX", while 9 shows "9" at size 17.
        if (stamina >= SessionManager.AppealTime.MaxStamina)
        {
            staminaCount = "MAX";
            builder.FontSize = 15;
        }
        else
        {
            staminaCount = stamina.ToString();
            builder.FontSize = 17;
        }

        builder.Message = new VFMessage(staminaCount);
        builder.Font = ResourceFont.MainFont;
        builder.FontColor = Color.white;
        // Repeats the threshold check against the current MaxStamina and also rewrites
        // builder.FontSize, so the size follows the same rule as the text.
        builder.UpdateText += delegate()
        {
            if (stamina == SessionManager.UserStatus.Stamina)
            {
                return null;
            }
            else
            {
                stamina = SessionManager.UserStatus.Stamina;

                if (stamina >= SessionManager.AppealTime.MaxStamina)
                {
                    staminaCount = "MAX";
                    builder.FontSize = 15;
                }
                else
                {
                    staminaCount = stamina.ToString();
                    builder.FontSize = 17;
                }

                return new VFMessage(staminaCount);
            }
        };

        return builder;
    }

    /// <summary>
    /// Matches the menu NEW badge except that it sits at x 103 instead of 10.
    /// </summary>
    public static IVFGameObjectBuilder CreateMyPageMenuChangeRouteNewBadge()
    {
        return new VFGameObjectBuilder(null)
        {
            NameAndDepth = MyPageScene.MenuBaseDepth.NewsBadge,
            Sprite = StoryMapAtlas.NewIcon,
            Height = 30,
            Width = 30,
            LocalPosition = new VFPosition(103, 13, 0),
            Animation = new MypageAttentionBalloonAnimation()
        };
    }
}
