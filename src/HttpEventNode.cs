/*
 * Wraps one listener delegate kept in Http's event lists.
 */
using System;

namespace hotfix
{
    public class HttpEventNode
    {
        public Action<int, LitJson.JsonData> action;
    }
}
