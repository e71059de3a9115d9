/*
 * Data for the end-select screen: title and explanation images plus the ending rows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class EndSelectDto
{
    public IVFTexture TopImage { get; set; }
    public IVFTexture ExplainImage { get; set; }
    public IList<EndDto> EndList { get; set; }
}
