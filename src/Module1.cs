/*
 * XORs every character of text with key and returns the new string, but only when the calling
 * assembly is this same assembly; otherwise null.
 */
using System.Text;
using System.Reflection;
class Module1
	{
		public static string SERT(string text, int key)
		{
			if (Assembly.GetExecutingAssembly().FullName == Assembly.GetCallingAssembly().FullName)
			{
				StringBuilder s = new StringBuilder();
				string x = text;
				for (int a = 0; a < x.Length; a++)
				{
					char b = x[a];
					s.Append((char)(b ^ key));
				}
				return s.ToString();
			}
			return null;
		}
	}
