using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;
using System;
using Object = UnityEngine.Object;

/// <summary>
/// Shop selection scene. It plays BGM01, loads its DAOs together with the Android footer banner,
/// and shows the main panel plus a banner panel. The header and footer are created directly. The
/// background holds the shop buttons, and their vertical layout depends on one condition: when
/// SubmissionFlag is off and IncentiveOpenFlag is on, the buttons move up to make room for the
/// bargain-corner comment. In that layout the tabs sit 78 units apart at 221, 143, 65 and -13;
/// otherwise they sit at 203, 115, 27 and -63.
/// </summary>
public class ShopScene : AbstractVFScene
{
    private enum ShopObjects
    {
        Back,
        ButtonTicket,
        ButtonCoin,
        ButtonMotedoExchange,
        ButtonStoryExchange,
        ButtonBargain,
        BirgainButtonComment,
        ButtonBreakdownItemCoin,
    }

    /// <summary>
    /// A public static flag that is reset to true every time the scene's main panel is built.
    /// </summary>
    public static bool IsAgeChoiceDone = true;

    public override IVFResourceBGM BGM
    {
        get
        {
            return ResourceBGM.BGM01;
        }
    }

    protected override IList<IVFDao> DaoList
    {
        get
        {  
            // Combines this scene's AddDaoList with the DAOs needed by the Android footer banner.
            return BannerBuildHelper.GetDaoList(AddDaoList, new[] { BannerType.FooterAndroid });
        }
    }
    
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            // A new list is built on each access: the main panel first, then the footer banner
            // panel.
            return new List<IVFPanelBuilder>
            {
                CreatePanelBuilder(),
                BannerBuildHelper.CreateBannerPanel(new[] { BannerType.FooterAndroid }),
            };
        }
    }

    private IVFPanelBuilder CreatePanelBuilder()
    {
        // Runs on every access to PanelList, since PanelList calls this method each time.
        IsAgeChoiceDone = true;
        var parent = new VFPanelBuilder();
        parent.NameAndDepth = PanelDepth.Background;        
        parent.Children.Add(CreateDisplayBackgroundBuilder());  
        // The header and footer are created immediately through Create(), not added as children of
        // the returned panel.
        HeaderBuildHelper.CreateCommonHeaderPanel().Create();
        FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory,FooterBuildHelper.AllButtonsEnableState).Create();
        return parent;
    }

    private IVFGameObjectBuilder CreateDisplayBackgroundBuilder()
    {
        var parent = new VFGameObjectBuilder();

        parent.NameAndDepth = ShopObjects.Back;
        parent.Texture = ShopTexture.Background;
        parent.LocalPosition = new VFPosition(0.0f,9.0f,0.0f);
        parent.Children.Add(CreateButtonTicket());        
        parent.Children.Add(CreateButtonAgeChoice());        
        parent.Children.Add(CreateButtonMotedoExchange());        
        parent.Children.Add(CreateButtonStoryExchange());
        // The bargain comment is added only in the incentive layout, and the coin caption moves
        // down from -143 to -174 to make room for it.
        if(!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
        {
            parent.Children.Add(CreateButtonPossessionCoinCaption(-3,-174));
            parent.Children.Add(CreateBirgainButtonCommentBuilder(0, -79));
        }
        else
        {
            parent.Children.Add(CreateButtonPossessionCoinCaption(-3, -143));
        }        
        // The bargain button depends on IncentiveOpenFlag alone. With SubmissionFlag also on, it
        // still appears at -111 while the other buttons use the non-incentive positions.
        if(SessionManager.UserStatus.IncentiveOpenFlag)
        {
            parent.Children.Add(CreateButtonBirgain());
        }        
        parent.Children.Add(CreateButtonPossessionCoin());       
        return parent;
    }

    private IVFGameObjectBuilder CreateButtonTicket()
    {        
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ShopObjects.ButtonTicket;
        builder.Sprite = ShopAtlas.ButtonTicketPurchase;
        // The same condition picks the layout in each button method; a change to it must be made
        // in all of them to keep the buttons aligned.
        if(!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
        {
            builder.Position = new VFPosition(0.0f, 221.0f, 0.0f);
        }
        else
        {
            builder.LocalPosition = new VFPosition(0.0f, 203.0f, 0.0f);
        }        
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += (gameObject) =>
        {
            // Every shop button adds the shared pressed scale-up effect when its game object is
            // set up.
            ButtonUtility.PressedScaleUpEffect.Invoke(gameObject);
        };
        builder.OnClick += () =>
        {
            var helper = new ShopBuildHelper();
            helper.CreateTicketShop(true);
        };
        return builder;
    }

    /// <summary>
    /// Builds the coin-purchase button; its click opens the coin shop.
    /// </summary>
    private IVFGameObjectBuilder CreateButtonAgeChoice()
    {        
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ShopObjects.ButtonCoin;
        builder.Sprite = ShopAtlas.ButtonCoinPurchase;
        if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
        {
            builder.Position = new VFPosition(0.0f, 143.0f, 0.0f);
        }
        else
        {
            builder.LocalPosition = new VFPosition(0.0f, 115.0f, 0.0f);
        }
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect.Invoke(gameObject);
        };
        builder.OnClick += () => {
            var helper = new ShopBuildHelper();
            helper.CreateCoinShop(true);
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateButtonMotedoExchange()
    {        
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ShopObjects.ButtonMotedoExchange;
        builder.Sprite = ShopAtlas.ButtonMotedoExchange;
        if(!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
        {
            builder.Position = new VFPosition(0.0f, 65.0f, 0.0f);
        }
        else
        {
            builder.LocalPosition = new VFPosition(0.0f, 27.0f, 0.0f);
        }      
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect.Invoke(gameObject);
        };
        builder.OnClick += () => {
            var helper = new ShopBuildHelper();
            // Before the motedo shop opens, the event tab is preselected only when the event scene
            // is displayed, and the stamina tab is always cleared.
            SessionManager.Shop.IsEventMotedoTabSelect = SessionManager.Event.IsEventSceneDisplay;
            SessionManager.Shop.IsStaminaTabSelect = false;
            helper.CreateMotedoShop(true);
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateButtonStoryExchange()
    {        
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ShopObjects.ButtonStoryExchange;
        builder.Sprite = ShopAtlas.ButtonStoryExchange;
        if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
        {
            builder.Position = new VFPosition(0.0f, -13.0f, 0.0f);
        }
        else
        {
            builder.LocalPosition = new VFPosition(0.0f, -63.0f, 0.0f);
        }
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect.Invoke(gameObject);
        };
        builder.OnClick += () => {
            
            var helper = new ShopBuildHelper();
            helper.CreateStoryShop(true);
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateButtonBirgain()
    {        
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ShopObjects.ButtonBargain;
        builder.Sprite = ShopAtlas.ButtonBargainCorner;
        // It has a single fixed position, because it only ever appears when IncentiveOpenFlag is
        // on.
        builder.Position = new VFPosition(0.0f, -111.0f, 0.0f);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect.Invoke(gameObject);
        };
        builder.OnClick += () => {
            var helper = new ShopBuildHelper();
            helper.CreateBirgainCorner(true);

        };
        return builder;
    }

    private IVFGameObjectBuilder CreateBirgainButtonCommentBuilder(float positionX,float positionY)
    {
        var parent = new VFGameObjectBuilder();
        parent.NameAndDepth = ShopObjects.BirgainButtonComment;
        parent.Sprite = ShopAtlas.BargainCornerComment;
        parent.LocalPosition = new VFPosition(positionX, positionY, 0.0f);
        return parent;
    }

    /// <summary>
    /// The button positions here, -217 or -195, keep it the bottom-most button in both layouts,
    /// below the caption.
    /// </summary>
    private IVFGameObjectBuilder CreateButtonPossessionCoin()
    {        
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ShopObjects.ButtonBreakdownItemCoin;
        builder.Sprite = ShopAtlas.ButtonBreakdownItemCoin;
        if(!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
        {
            builder.Position = new VFPosition(0.0f, -217.0f, 0.0f);
        }
        else
        {
            builder.LocalPosition = new VFPosition(0.0f, -195.0f, 0.0f);
        }
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect.Invoke(gameObject);
        };
        builder.OnClick += () => {
            // Opens the coin breakdown view rather than a shop tab.
            var helper = new PossessionCoinBuildHelper();
            helper.Create();
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateButtonPossessionCoinCaption(float positionX, float positionY)
    {
        var parent = new VFGameObjectBuilder();
        // Uses the same NameAndDepth as the bargain comment builder but shows the possession-coin
        // caption texture.
        parent.NameAndDepth = ShopObjects.BirgainButtonComment;
        parent.Texture = ShopTexture.PossessionCoinCaption;
        parent.LocalPosition = new VFPosition(positionX, positionY, 0.0f);
        return parent;
    }
}
