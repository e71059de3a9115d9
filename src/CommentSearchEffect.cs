/*
 * Shows the entries of CommentList one after another in a text box that fades in, types out each
 * message, and fades out after the last entry before calling back. Create builds a panel with a
 * single parent object that holds the background and a full-screen button. Once a message has
 * finished typing, a click either destroys and rebuilds the parent for the next entry or starts
 * the fade-out. Every builder lambda shares the fields Index, Timer, CurrentStatus and IsDestroy:
 * Index selects the entry each builder reads, and the background's Update turns CurrentStatus into
 * alpha and finally sets IsDestroy. Setting IsDestroy tears down the panel and runs the callback.
 * A null or empty list skips all of this and calls back at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;
using LANNEZO.Lwf;

public class CommentSearchEffect : ISearchEffect
{
    /// <summary>
    /// Drives the background's alpha: BlendIn raises it to 1 and then switches to Idle, and
    /// BlendOut lowers it to 0 and then sets IsDestroy.
    /// </summary>
    private enum Status
    {
        Idle,
        BlendIn,
        BlendOut,
        Destroy,
    }

    private enum Depth
    {
        CommentCharaLwfFileName,
        CommentBase,
        CommentNameLine,
        CommentMessage,
        CommentButton,
    }

    /// <summary>
    /// Length of each fade in seconds; alpha is Timer / WaitTime, so a full fade always takes 0.2
    /// seconds whatever the frame rate.
    /// </summary>
    private const float WaitTime = 0.2f;
    /// <summary>
    /// The background's vertical offset of 66.5 is half of this height (133 / 2).
    /// </summary>
    private const int BackgroundHeight = 133;

    private Status CurrentStatus;
    private float Timer;
    private IList<CommentDto> _CommentList = new List<CommentDto>();
    /// <summary>
    /// Must point at the shown entry while builders run, because each of them reads
    /// CommentList[Index].
    /// </summary>
    private int Index;
    /// <summary>
    /// Polled by the panel and the message label as their destroy condition; only the end of the
    /// fade-out sets it.
    /// </summary>
    private bool IsDestroy;

    public CommentSearchEffect() { }

    public IList<CommentDto> CommentList { get { return _CommentList; } set { _CommentList = value; } }
    public bool IsMaskDestroy { get { return false; } }

    public void Create(Action callback)
    {
        // A null list and an empty list both end here, and nothing is built.
        if (CommentList == null || CommentList.Count == 0)
        {
            callback();
            return;
        }

        CreatePanel(callback).Create();
    }

    private IVFPanelBuilder CreatePanel(Action callback)
    {
        // Resetting the shared state lets the same instance be created again after an earlier run
        // left Index advanced and IsDestroy true.
        Index = 0;
        CurrentStatus = Status.BlendIn;
        IsDestroy = false;

        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.FeelingPopup,
            Children =
            {
                CreateParentBuilder()
            },
            IsDestroy = () => IsDestroy,
            AfterDestroy = () =>
            {
                callback();
            },
        };
    }

    private IVFGameObjectBuilder CreateParentBuilder()
    {
        // Each parent gets its own flag, so reCreate destroys only this parent and leaves the
        // panel and its callback alone.
        bool isDestroy = false;
        Action reCreate = () =>
        {
            isDestroy = true;
        };

        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.CommentBase,
            Children =
            {
                CreateCommentBuilder()
            },
        };

        builder.Children.Add(CreateButtonBuilder(reCreate));
        builder.IsDestroy += () => isDestroy;
        // Index advances before the replacement is built, so the new background, button and labels
        // read the next entry. For example, with three entries, clicks at Index 0 and 1 rebuild,
        // and the click at Index 2 fades out.
        builder.AfterDestroy += () =>
        {
            Index++;
            CreateParentBuilder().Create(builder.Parent);
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateCommentBuilder()
    {
        // Timer restarts for every background, but CurrentStatus is kept. After the first fade-in,
        // later backgrounds start in Idle and go straight to full alpha on their first update.
        Timer = 0f;
        float progressRate = 0f;

        UITexture uiTexture = null;

        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.CommentBase,
            Height = BackgroundHeight,
            Width = (int)ScreenUtil.DisplayWidth,
            LocalPosition = new VFPosition(0f, 66.5f + ScreenUtil.BodyAreaBottom, 0f),
            Texture = CommentTexture.TextBoxBase,
            Update = () =>
            {
                // Update dereferences uiTexture, which is assigned only in AddSetting below.
                switch (CurrentStatus)
                {
                    case Status.Idle:
                        {
                            uiTexture.alpha = 1f;
                            break;
                        }
                    case Status.BlendIn:
                        Timer += Time.deltaTime;
                        // For example, 0.05 seconds in, progressRate is 0.25, so alpha is 0.25.
                        progressRate = Timer / WaitTime;

                        if (Timer < WaitTime)
                        {
                            uiTexture.alpha = progressRate * 1f;
                        }
                        else
                        {
                            uiTexture.alpha = 1f;
                            CurrentStatus = Status.Idle;
                        }

                        break;
                    case Status.BlendOut:
                        Timer += Time.deltaTime;
                        progressRate = Timer / WaitTime;

                        if (Timer < WaitTime)
                        {
                            // For example, 0.15 seconds into the fade-out gives 1 - 0.75 = 0.25.
                            uiTexture.alpha = 1f - progressRate * 1f;
                        }
                        else
                        {
                            uiTexture.alpha = 0f;
                            // Setting this shared flag is what destroys the panel and the message
                            // label, which in turn runs the callback given to Create.
                            IsDestroy = true;
                        }

                        break;
                    case Status.Destroy:
                        break;
                    default:
                        break;
                }
            },
            AddSetting = (gameObject) =>
            {
                uiTexture = gameObject.GetComponent<UITexture>();
                uiTexture.alpha = 0f;
            },
        };

        if (CommentList[Index].CharaName != null)
        {
            builder.Children.Add(CreateTextBoxNameLineBuilder());
        }

        return builder;
    }

    private IVFGameObjectBuilder CreateButtonBuilder(Action reCreate)
    {
        // Starts false so the button ignores clicks until the message label reports that typing
        // has finished.
        bool isEnabled = false;
        bool isDestroy = false;

        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.CommentButton,
            Width = (int)ScreenUtil.DisplayWidth,
            Height = (int)ScreenUtil.DisplayHeight,
            OnClick = () =>
            {
                // More entries remain while Index < Count - 1; the last entry takes the else
                // branch.
                if (Index < CommentList.Count - 1)
                {
                    reCreate();
                }
                else
                {
                    // The button removes itself while the background keeps fading. Timer is reset
                    // so the fade-out lasts the full WaitTime.
                    isDestroy = true;
                    CurrentStatus = Status.BlendOut;
                    Timer = 0f;
                }
            },
            IsEnabled = () => isEnabled
        };

        if (CommentList[Index].CharaName != null)
        {
            builder.Children.Add(CreateNameBuilder());
        }

        if (CommentList[Index].CharaLwfFileName != null)
        {
            builder.Children.Add(CreateCharaImageBuilder());
        }

        builder.Children.Add(CreateMessageBuilder(() =>
        {
            isEnabled = true;
        }));

        builder.IsDestroy += () => isDestroy;

        return builder;
    }

    private IVFGameObjectBuilder CreateMessageBuilder(EventDelegate.Callback callback)
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.CommentMessage,
            Width = 452,
            Height = 72,
            Message = CommentList[Index].Text,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 4,
            FontColor = Color.white,
            Overflow = UILabel.Overflow.ClampContent,
            Alignment = NGUIText.Alignment.Left,
            IsDestroy = () => IsDestroy,
            CharactersPerSecond = 46,
            OnFinished = callback,
            AddSetting = (gameObject) =>
            {
                // The typewriter keeps the label's full dimensions, and the top pivot anchors the
                // text to its top edge while it types.
                TypewriterEffect typewriterEffect = gameObject.GetComponent<TypewriterEffect>();
                typewriterEffect.keepFullDimensions = true;
                UILabel uiLabel = gameObject.GetComponent<UILabel>();
                uiLabel.pivot = UIWidget.Pivot.Top;
            },
        };

        // With a name shown, the message sits 17.5 units lower (-257 against -239.5) to make room
        // for the name.
        if (CommentList[Index].CharaName != null)
        {
            builder.LocalPosition = new VFPosition(0f, -257f, 0f);
        }
        else
        {
            builder.LocalPosition = new VFPosition(0f, -239.5f, 0f);
        }

        return builder;
    }

    private IVFGameObjectBuilder CreateNameBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.CommentMessage,
            Width = 400,
            LocalPosition = new VFPosition(-18f, -222f, 0f),
            Message = CommentList[Index].CharaName,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            FontColor = Color.white,
            Overflow = UILabel.Overflow.ResizeHeight,
            MaxLine = 1,
            Alignment = NGUIText.Alignment.Left,
        };
    }

    private IVFGameObjectBuilder CreateCharaImageBuilder()
    {
        var builder = new VFLwfBuilder
        {
            NameAndDepth = PanelDepth.CommentSearchEffectLwf,
        };
        IVFLocalDirectory loadDirectory = null;
        // Downloaded files load from the persistent download directory; otherwise VFResourceLwf
        // gets a null directory.
        if (CommentList[Index].IsDlCharaLwf)
        {
            loadDirectory = VFDownloadDirectory.Persistent;
        }

        builder.Lwf = new VFResourceLwf(CommentList[Index].CharaLwfFileName, loadDirectory);
        builder.IsRepeat = true;

        return builder;
    }

    private IVFGameObjectBuilder CreateTextBoxNameLineBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.CommentNameLine,
            Position = new VFPosition(-121f, -237f, 0f),
            Texture = CommentTexture.TextBoxNameLine,
        };
    }
}
