/*
 * Two shared font handles, each created once from a font name.
 */
using LANNEZO.Core;

public static class ResourceFont
{
    public static readonly IVFResourceFont MainFont = new VFFont("ebrima");
    public static readonly IVFResourceFont CenturyGothic = new VFFont("CenturyGothic");
}
