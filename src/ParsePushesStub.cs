/*
 * Declares an empty InitParse and a push event already set to an empty delegate, so raising it
 * needs no null check.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class ParsePushesStub
{

	public static void InitParse () {}
	public static event System.Action<string, Dictionary<string, object>> OnPushReceived = delegate {};

}
