/*
 * Builds an animated pointing-finger hint. CreateBuilder makes a parent object placed at the DTO's
 * position, adds a "Finger" child, and adds a static "Attention" child unless the DTO hides it.
 * The finger's UpdatePosition callback keeps its own timer, adds Time.deltaTime to it each call,
 * and passes it to Move. Move scales the direction's backward vector by a factor that swings
 * between 0 and 2, so the finger slides back and forth along that vector.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class FingerBuildHelper
{    
    public static IVFGameObjectBuilder CreateBuilder(FingerDto dto)
    {
        var parent = new VFGameObjectBuilder();
        parent.NameAndDepth = dto.NameAndDepth;
        parent.LocalPosition = dto.LocalPosition;

        parent.Children.Add(CreateFingerBuilder(dto));

        if (!dto.IsHideAttention)
        {
            parent.Children.Add(CreateAttentionBuilder(dto));
        }
        
        // IsDestroy is copied only when the DTO supplies one, so otherwise the builder keeps its
        // own default.
        if (dto.IsDestroy != null)
        {
            parent.IsDestroy = dto.IsDestroy;
        }

        return parent;
    }

    private static IVFGameObjectBuilder CreateFingerBuilder(FingerDto dto)
    {
        var builder = new VFGameObjectBuilder();
        builder.Name = "Finger";
        // Both children take the same depth, derived from the hash of the parent's NameAndDepth.
        builder.Depth = dto.NameAndDepth.GetHashCode();
        builder.Texture = dto.Direction.FingerImage;
        builder.HasBoxCollider = false;
        // Each finger builder captures its own timer, so separate fingers animate independently
        // from zero.
        float timer = 0f;
        builder.UpdatePosition += () =>
        {
            timer += Time.deltaTime;
            return Move(timer, dto.Direction);
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateAttentionBuilder(FingerDto dto)
    {
        var builder = new VFGameObjectBuilder();
        builder.Name = "Attention";
        builder.Depth = dto.NameAndDepth.GetHashCode();
        builder.Texture = FingerTexture.FingerAttention;
        builder.LocalPosition = dto.Direction.AttentionImagePosition;
        builder.HasBoxCollider = false;
        return builder;
    }

    private static VFPosition Move(float timer, IFingerDirection direction)
    {
        // sin(timer*10)+1 ranges over 0..2, with a period of about 0.63 s. At timer 0 the factor
        // is 1, so the offset equals BackwardPosition; at about 0.157 s it peaks at 2, twice that
        // vector.
        float temporalOffset = (float)(Math.Sin(timer * 10) + 1.0);
        float x = temporalOffset * direction.BackwardPosition.X;
        float y = temporalOffset * direction.BackwardPosition.Y;
        
        return new VFPosition(x, y);
    }   
}
