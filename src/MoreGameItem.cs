/*
 * One saved button record, serialized to JSON by ELVOVEXMoregameData.
 */
using UnityEngine;
using System;

[Serializable]
public class MoreGameItem
{
    public string image_url;
    public string image_url_fr;
    public string text_eng;
    public string text_fr;
    public string store_url;
    public string code_game;
}
