/*
 * A shared int list; Startup reads its growth as new error windows.
 */
using System.Collections.Generic;

public class WindowConstans
{
	public static List<int> windowList = new List<int>();
}
