/*
 * Registers the joint type with the UgoType attribute at version 2, adding no members to
 * AcadJoint.
 */
using System;
using Galmeria.Acad;
namespace Galmeria.SCS
{
    [UgoType(UgoTypes.Joint , Text = "Соединение", Version = version)]
    [Serializable]
    public class ScsJoint : AcadJoint
    {
        public const int version = 2;
    }
}
