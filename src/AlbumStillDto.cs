/*
 * Holds an album still's clear flag and its icon and download file names.
 */
using System;
using UnityEngine;

public class AlbumStillDto
{
    public AlbumStillDto()
	{
	}
    public Boolean ClearFlag { get; set; }
    public string IconFileName { get; set; }
    public string DownloadFileName { get; set; }
}
