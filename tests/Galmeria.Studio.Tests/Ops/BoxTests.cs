using Galmeria.OPS;
using Galmeria.OPS.Box;
using Galmeria.Studio.Tests.Cad;

namespace Galmeria.Studio.Tests.Ops
{
    /// <summary>
    /// The junction box's page (BoxForm) is a WPF tree, which Mono cannot load: the tests go through the box's
    /// logic that the page shows and drives.
    /// </summary>
    public class BoxTests
    {
        private static OpsBoxContactGroup Group(OpsBox box, int[] a, int[] b, OpsBoxCableRoutingEnum routing)
        {
            var group = new OpsBoxContactGroup();
            group.AContacts.ContactSide = OpsBoxLinkContactSide.A;
            group.AContacts.Contacts.AddRange(a);
            group.BContacts.ContactSide = OpsBoxLinkContactSide.B;
            group.BContacts.Contacts.AddRange(b);
            group.BoxCableRouting = routing;
            group.UpdateTitle();
            box.ContentList.Add(group);
            return group;
        }

        [Fact]
        public void A_junction_box_names_its_contact_groups_and_finds_the_ones_that_cannot_be_joined()
        {
            CadShell.Run(studio =>
            {
                var box = new OpsBox();
                var through = Group(box, new[] { 1, 2 }, new[] { 3, 4 }, OpsBoxCableRoutingEnum.WITHOUT_RETURN);
                // Contact 2 is on side A of the first group and on side B here: the two can't be joined.
                var crossing = Group(box, new[] { 5 }, new[] { 2 }, OpsBoxCableRoutingEnum.SAME_CABLE_RETURN);
                // The same contact on the same side is no conflict.
                var sameSide = Group(box, new[] { 1, 6, 7 }, new int[0], OpsBoxCableRoutingEnum.SAME_CABLE_RETURN);

                Assert.Equal("A: 1, 2; B: 3, 4", through.TitleName);
                Assert.Equal("A[5]; B[2]", crossing.TitleName);
                Assert.Equal("A: [1, 6] [7]", sameSide.TitleName);

                Assert.Equal(new[] { crossing }, box.GetOpositeGroups(through));
                Assert.Equal(new[] { through }, box.GetOpositeGroups(crossing));
                Assert.Empty(box.GetOpositeGroups(sameSide));
            });
        }
    }
}
