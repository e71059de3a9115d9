/*
 * Builds a vertical drum-style picker: a scroll view whose rows each hold a label, and which
 * reports the centered row's index to the caller. Each row's build callback adds its object to a
 * list shared by the closures below, and a captured index tracks the current choice. When the
 * scroll view is built, it bolds the current row and hooks center-on-child so that centering
 * another row updates the index, notifies the caller and re-bolds. Each label's Update tilts and
 * fades it by its vertical distance from the panel center.
 */
using UnityEngine;
using LANNEZO.Core;

using System;
using System.Collections;
using System.Collections.Generic;

public static class ShopDrumScrollBuildHelper
{
    const float MAX_ANGLE = 60.0f;
    const float MIN_ANGLE = -60.0f;

    enum Depth
    {
        LabelBase,
        Label,
    }

    static Action<GameObject> gCallback;

    delegate float DiffYDelegate();

    public delegate void DrumScrollOnCenter(int index);

    public static IVFGameObjectBuilder Create(IList<IVFMessage> choiceList, VFPosition position, DrumScrollOnCenter onCenter)
    {
        // An empty list yields null rather than a builder, so callers must handle null.
        if(choiceList.Count == 0)
        {
            return null;
        }
        return CreateDrumScrollBuilder(choiceList, position, onCenter);
    }

    static IVFGameObjectBuilder CreateDrumScrollBuilder(IList<IVFMessage> choiceList, VFPosition position, DrumScrollOnCenter onCenter)
    {
        // Captured by the closures below, this holds the index of the centered row across
        // callbacks.
        int ChoiceIndex = 0;
        List<GameObject> ChoiceObjectList = new List<GameObject>();

        UICenterOnChild centerOnChild = null;

        var f = new Action<GameObject>( (gameObject) =>
        {
            ChoiceObjectList.Add(gameObject);
        });
        var builder = new VFScrollViewBuilder(new Action<GameObject>( (gameObject) =>
        {
            setTextBold(ChoiceObjectList, choiceList, ChoiceIndex);
            centerOnChild = gameObject.GetComponent<UICenterOnChild>();
            centerOnChild.springStrength = 20;
            centerOnChild.onCenter = new UICenterOnChild.OnCenterCallback((centerObject)=>
            {
                // Finding the index by list position assumes rows were added in the same order as
                // choiceList.
                int number = ChoiceObjectList.IndexOf(centerObject);
                // Re-centering the row that is already selected neither notifies the caller nor
                // re-bolds.
                if(ChoiceIndex == number)
                {
                    return;
                }
                ChoiceIndex = number;
                onCenter(ChoiceIndex);

                setTextBold(ChoiceObjectList, choiceList, ChoiceIndex);
            });
        }));
        // The caller hears about index 0 immediately, before any centering happens.
        onCenter(ChoiceIndex);
        builder.NameAndDepth = PanelDepth.ShopDrumScroll;
        builder.Name = "DrumScroll";
        builder.Width = 360;
        builder.Height = 240;
        builder.LocalPosition = position;
        builder.Softness = new Vector2(4, 20);
        builder.DisableDragIfFits = false;
        builder.Movement = UIScrollView.Movement.Vertical;
        // The constructor callback above reads this component back with GetComponent, so it must
        // be added here.
        builder.AddSetting += (gameObject) =>
        {
            gameObject.AddComponent<UICenterOnChild>();
        };

        int index = 0;
        foreach (var text in choiceList)
        {
            // The first row gets no base sprite.
            bool isBaseSpriteExist = index != 0;
            builder.Children.Add(CreateDrumLabelBaseBuilder(text, index, isBaseSpriteExist, f));
            index++;
        }
        return builder;
    }

    static IVFGameObjectBuilder CreateDrumLabelBaseBuilder(IVFMessage text, int index, bool isBaseSpriteExist, Action<GameObject> callback)
    {
        var builder = new VFGameObjectBuilder(new Action<GameObject>( (gameObject) =>
        {
            callback(gameObject);
        }));
        if(isBaseSpriteExist)
        {
            builder.Sprite = StorySelectionAtlas.ChoicePanelBase;
            builder.SpriteType = UIBasicSprite.Type.Sliced;
        }
        builder.Width = 480;
        builder.Height = 70;
        // Rows are spaced 52 units apart while being 70 tall, so they overlap; for example, index
        // 3 sits at y = -156.
        builder.LocalPosition = new VFPosition(0, -52 * index, 0);
        builder.NameAndDepth = Depth.LabelBase;
        builder.AddSetting += (gameObject) =>
        {
            gameObject.AddComponent<UIDragScrollView>();
            BoxCollider collider = gameObject.GetComponent<BoxCollider>();
            // The collider is resized to the row so a drag anywhere on the row scrolls the view.
            collider.size = new Vector3(builder.Width, builder.Height, 1);
        };
        builder.Children.Add(CreateDrumLabelBuilder(text));
        return builder;
    }

    static IVFGameObjectBuilder CreateDrumLabelBuilder(IVFMessage text)
    {
        UIScrollView scrollView = null;
        Vector2 offset = Vector2.zero;
        UILabel label = null;
        var builder = new VFLabelBuilder(new Action<GameObject>( (gameObject) =>
        {
            // These references are cached for Update, which would fail if this callback had not
            // run first.
            scrollView = gameObject.GetComponentInParent<UIScrollView>();
            label = gameObject.GetComponent<UILabel>();
            offset = scrollView.panel.clipOffset;
        }));
        builder.Message = text;
        builder.Name = text.Message;

        builder.Depth = (int)Depth.Label;
        builder.Width = 480;
        builder.Height = 70;
        builder.LocalPosition = new VFPosition(0, 0, 0);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 22;
        builder.Update += () =>
        {
            // The label is recomputed only after the clip offset moves, so it keeps its built pose
            // until the first scroll.
            if(scrollView.panel.clipOffset == offset)
            {
                return;
            }
            var corners = scrollView.panel.worldCorners;
            // Corners 0 and 2 are opposite corners, so their midpoint is the panel center in world
            // space.
            Vector3 center = (corners[2] + corners[0]) * 0.5f;
            float diffY = label.transform.position.y - center.y;
            label.transform.rotation = calcAngle(diffY);
            label.alpha = calcAlpha(diffY);
            offset = scrollView.panel.clipOffset;
        };
        return builder;
    }

    private static Quaternion calcAngle(float diffY)
    {
        // A diffY of 0.25 world units maps to 60 degrees; for example, 0.1 gives 24 degrees, and
        // the result is clamped to ±60.
        float angle = diffY * MAX_ANGLE / 0.25f;
        Vector3 eleur = new Vector3(Mathf.Clamp(angle, MIN_ANGLE, MAX_ANGLE), 0.0f, 0.0f);
        return Quaternion.Euler(eleur);
    }

    private static float calcAlpha(float diffY)
    {
        // Alpha is 1 at the center and 0 at a distance of 0.5; 0.25 gives 0.5, and beyond 0.5 the
        // value goes negative because it is not clamped here.
        return 1.0f - Mathf.Abs(diffY) / 0.5f;
    }

    private static void setTextBold(List<GameObject> objectList, IList<IVFMessage> choiceList, int index)
    {
        int count = objectList.Count;
        GameObject child = null;
        for(int i = 0; i < count; ++i)
        {
            // The first child of each row is taken to be its label.
            child = objectList[i].transform.GetChild(0).gameObject;
            UILabel label = child.GetComponent<UILabel>();
            if(i == index)
            {
                // "[b]" is bold markup for the selected row; the other rows get plain text, and
                // every row is reset to black.
                label.text = "[b]" + choiceList[i].Message;
            }
            else
            {
                label.text = choiceList[i].Message;
            }
            label.color = Color.black;
        }
    }
}
