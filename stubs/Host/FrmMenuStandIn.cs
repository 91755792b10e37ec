// Stand-in for the menu program (FrmMenu) that opens the tools: it accepts any call and records it.
using System.Collections.Generic;
using System.Dynamic;

namespace Obsalin
{
    public class FrmMenuStandIn : DynamicObject
    {
        public List<string> Calls { get; } = new List<string>();

        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            Calls.Add(binder.Name + "(" + string.Join(", ", args) + ")");
            result = null;
            return true;
        }
    }
}
