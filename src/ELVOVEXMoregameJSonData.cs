/*
 * One entry of the downloaded JSON array, filled by Json.NET by property name.
 * ELVOVEXMoregameJSonConnection sorts entries by order and builds preview URLs from
 * linkPreviewBaseUrl plus previewEn or previewFr.
 */
using UnityEngine;
using Newtonsoft.Json;

public class ELVOVEXMoregameJSonData{
    public string codeGame { get; set; }
    /// <summary>
    /// Sort key, with lower values first.
    /// </summary>
    public int order { get; set; }
    public string titleEn { get; set; }
    public string titleFr { get; set; }
    public string subtitleEn { get; set; }
    public string subtitleFr { get; set; }
    public string titleFacebookEn {get;set;}
    public string titleFacebookFr {get;set;}
    public string previewEn { get; set; }
    public string previewFr { get; set; }
    public string linkPreviewBaseUrl { get; set; }
    public string linkiOS { get; set; }
    public string linkAndroid { get; set; }
    public string linkFacebook {get;set;}
}
