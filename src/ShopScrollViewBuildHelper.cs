/*
 * Builds a shop scroll view and a vertical scrollbar that share static state. CreateScrollView
 * records the view's height and, once the view is set up, its game object. The scrollbar's setup
 * reads both values, so the scroll view must already exist when the scrollbar's AddSetting runs.
 * SetDestroy raises both destroy flags. Each builder polls its own flag and clears it again after
 * destruction, so the next view built is not destroyed at once.
 */
using UnityEngine;
using LANNEZO.Core;

public static class ShopScrollViewBuildHelper
{
    private static GameObject ScrollbarPrefabObject;
    private static GameObject ScrollObject;
    private static bool IsScrollViewDestroy = false;
    private static bool IsScrollBarDestroy = false;
    /// <summary>
    /// Holds the height of the most recent scroll view, which the scrollbar sprite copies.
    /// </summary>
    private static int ScrollViewHeight = 578;
    public static void SetDestroy()
    {
        IsScrollViewDestroy = true;
        IsScrollBarDestroy = true;
    }

    public static VFScrollViewBuilder CreateScrollView(int width = 380, int height = 578, VFPosition position = null)
    { 
        // Saved before building so that a scrollbar created afterwards matches this height.
        ScrollViewHeight = height;
        var builder = new VFScrollViewBuilder
                      {
                          Width = width,
                          Height = ScrollViewHeight
        };
        if (position == null)
        {
            builder.LocalPosition = new VFPosition(0f, 2f);
        }
        else
        {
            builder.LocalPosition = position;
        }        
        builder.NameAndDepth = PanelDepth.ShopScrollView;
        builder.DisableDragIfFits = true;
        builder.MarginTop = 10000;
        builder.MarginBottom = 10000;
        builder.AddSetting += (gameObject) =>
        {
            ScrollObject = gameObject;
        };
        builder.IsDestroy += () =>
        {
            return IsScrollViewDestroy;
        };
        builder.AfterDestroy += () =>
        {
            // Clearing the flag here lets a later scroll view survive; without this it would be
            // destroyed as soon as it was built.
            IsScrollViewDestroy = false;                      
        };
        return builder;
    }

    public static IVFGameObjectBuilder CreateScrollBarPrefabBuilder(VFPosition position = null)
    {
        VFPrefabBuilder builder = new VFPrefabBuilder();
        LoadVerticalScrollbarPrefab loadVerticalScrollbarPrefab = new LoadVerticalScrollbarPrefab();
        builder.Prefab = loadVerticalScrollbarPrefab;
        builder.NameAndDepth = ShopDepth.ScrollbarPrefab;
        if(position == null)
        {
            // The default x of 195 sits just right of the default 380-wide view, whose half-width
            // is 190.
            builder.LocalPosition = new VFPosition(195f, 3f);                        
        }
        else
        {
            builder.LocalPosition = position;
        }
       
        builder.AddSetting += (gameObject) =>
        {                      
            ScrollbarPrefabObject = gameObject;
            // ScrollObject is the last scroll view set up; if none has been created yet, this line
            // fails.
            UIScrollView uiScrollView = ScrollObject.GetComponent<UIScrollView>();
            UISprite uISprite = ScrollbarPrefabObject.GetComponent<UISprite>();
            uISprite.height = ScrollViewHeight;
            UIScrollBar uiScrollBar = ScrollbarPrefabObject.GetComponent<UIScrollBar>();            
            UIWidget uiWidget = ScrollbarPrefabObject.GetComponent<UIWidget>();
            // Gives the bar depth 79 and its Foreground child depth 80, so the foreground draws
            // above the bar's background.
            uiWidget.depth = 79;
            uiWidget = ScrollbarPrefabObject.transform.FindChild("Foreground").gameObject.GetComponent<UIWidget>();
            uiWidget.depth = 80;
            uiScrollView.verticalScrollBar = uiScrollBar;
            // Resets the view's position after linking the bar, so scrolling starts from the top
            // with the new bar in place.
            uiScrollView.ResetPosition();
        };
        builder.IsDestroy += () =>
        {
            return IsScrollBarDestroy;
        };
        builder.AfterDestroy += () =>
        {
            IsScrollBarDestroy = false;
        };
        return builder;
    }    
}
