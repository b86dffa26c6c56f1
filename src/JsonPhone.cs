/*
 * Carries one settable string, text, with no logic or checks.
 */
using System.Net.Http;
using Newtonsoft.Json;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

namespace Obsalin
{
    public class JsonPhone
    {
        public string text { get; set; }
    }
}
