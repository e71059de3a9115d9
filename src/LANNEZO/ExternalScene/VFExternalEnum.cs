/*
 * Name sets for an external scene description: six enums named Key list field names, and the
 * others list the allowed kinds for some of those fields. All members are lowercase snake_case, so
 * ToString() yields that exact text. No member has an explicit value, so each is numbered from
 * zero in declaration order.
 */
using UnityEngine;

namespace LANNEZO.ExternalScene
{
    /// <summary>
    /// Inserting a member before callback would shift callback's value from 2 to 3.
    /// </summary>
    public enum VFExternalDaoKey
    {
        type,
        cgi,
        callback,
    }

    /// <summary>
    /// param_dic is last at 3, after type, server_directory_path and cgi_name at 0 to 2.
    /// </summary>
    public enum VFExternalCgiKey
    {
        type,
        server_directory_path,
        cgi_name,
        param_dic
    }

    // 外部シーンで扱うリソースのJsonのKey
    public enum VFExternalResourceKey
    {
        /// <summary>
        /// resource_type pairs by name with VFExternalResourceType, which lists the resource kinds.
        /// </summary>
        type,
        resource_type,
        file_name,
        root,
        path,
        server_directory_path,
        name,
        atlas,
    }

    /// <summary>
    /// The largest set here, so add new members only at the end to keep the existing values
    /// unchanged.
    /// </summary>
    public enum VFExternalGameObjectKey
    {
        type,
        object_type,
        name,
        depth,
        position,
        local_position,
        local_scale,
        local_rotation,
        animation,
        children,
        update,
        is_destroy,
        after_destroy,
        update_position,
        update_rotation,
        update_scale,
        on_animation_end,
        create_callback,
        width,
        height,
        softness_x,
        softness_y,
        offset_x,
        offset_y,
        center_x,
        center_y,
        margin_top,
        margin_bottom,
        margin_left,
        margin_right,
        movement,
        drag_effect,
        update_offset,
        texture,
        update_texture,
        sprite,
        sprite_type,
        update_sprite,
        change_color,
        alpha,
        has_box_collider,
        is_visible,
        on_flick,
        flick_type,
        flick_threshold,
        on_drag,
        on_pinch,
        update_alpha,
        se,
        on_click,
        is_enabled,
        normal,
        hover,
        pressed,
        disabled,
        message,
        font,
        font_size,
        style,
        font_color,
        effect,
        effect_color,
        max_line,
        spacing_x,
        spacing_y,
        overflow,
        alignment,
        character_per_second,
        on_finished,
        update_text,
        input_type,
        on_return_key,
        character_limit,
        prefab,
        is_skip,
        movie,
        callback,
        uid,
        uid_key_name,
        get_payment_id_cgi,
        confirm_receipt_cgi,
        web_view_width,
        web_view_height,
        url,
        url_scheme,
        is_transparent,
        has_cache,
        on_received_message,
        on_retry,
        lwf,
        is_repeat,
    }

    /// <summary>
    /// Eleven kinds, from image at 0 to movie at 10.
    /// </summary>
    public enum VFExternalGameObjectType
    {
        image,
        button,
        label,
        input,
        panel,
        scroll_view,
        prefab,
        web_view,
        lwf,
        purchase,
        movie,
    }

    /// <summary>
    /// Six values, each matching one Key enum by name: scene, process, dao, game_object, resource
    /// and cgi.
    /// </summary>
    public enum VFExternalJsonType
    {
        scene,
        process,
        dao,
        game_object,
        resource,
        cgi,
    }

    /// <summary>
    /// Seven plain steps take 0 to 6, then the control_ kinds run from control_if at 7 to
    /// control_continue at 12.
    /// </summary>
    public enum VFExternalProcessType
    {
        calc,
        assign,
        create,
        move_scene,
        load_scene,
        execute_dao,
        method,
        control_if,
        control_for,
        control_while,
        control_return,
        control_break,
        control_continue,
    }

    /// <summary>
    /// sprite comes after other, so sprite is 10 while other is 9.
    /// </summary>
    public enum VFExternalResourceType
    {
        atlas,
        texture,
        bgm,
        se,
        font,
        asset_bundle,
        animation,
        movie,
        lwf,
        other,
        sprite
    }

    /// <summary>
    /// process_type pairs by name with VFExternalProcessType, and calc is both a key here and a
    /// process kind.
    /// </summary>
    public enum VFExternalProcessKey
    {
        type,
        process_type,
        arg1,
        arg2,
        calc_operator,
        target,
        value,
        game_object,
        scene_name,
        cgi,
        file,
        dao,
        method_key,
        args,
        judge,
        process,
        else_process,
        default_value,
        calc
    }

    /// <summary>
    /// dao and dao_list are separate keys, at 2 and 3.
    /// </summary>
    public enum VFExternalSceneKey
    {
        type,
        bgm,
        dao,
        dao_list,
        init,
        destroy,
        panel_list,
    }
}
