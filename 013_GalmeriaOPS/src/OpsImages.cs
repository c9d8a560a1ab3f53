/*
 * Image identifiers that device data types return from their Image property.
 * DbOpsShortCircuitProtectionDevice, for one, returns UnsolderBox, whose value is 11.
 */
using Galmeria.Reflection;
using Galmeria.Data;

namespace Galmeria.OPS
{
    public enum OpsImages
    {
        /// <summary>
        /// Every value is explicit and runs from 0 to 42 without gaps, so a new image goes at 43,
        /// and reordering or renaming members leaves the numbers unchanged.
        /// </summary>
        Notifier = 0,
        AlarmButton = 1,
        ControlDevice = 2,
        FirePointSensor = 3,
        AddressReamer = 4,
        BusEndDevice = 5,
        LinearSensorReceiver = 6,
        LinearSensorSender = 7,
        LinearFpsComplex = 8,
        SegmentSection = 9,
        SlotSocket = 10,
        UnsolderBox = 11,
        scsmarkmng = 12,
        scsautotrace = 13,
        Controller = 14,
        FirePointSensorSmoke = 15,
        FirePointSensorFlame = 16,
        FirePointSensorAlarm = 17,
        Contact = 18,
        ContactGroup = 19,
        Ppk = 20,
        AddContactGroup = 21,
        AddOpsSlotSocket = 22,
        AddContact = 23,
        InOutContact = 24,
        InContact = 25,
        OutContact = 26,
        FireImage = 27,
        SecurityImage = 28,
        AlarmImage = 29,
        ScaImage = 30,
        TechnicImage = 31,
        UserImage = 32,
        SecurityCamera = 33,
        Quadrator = 34,
        Mux = 35,
        VideoCommutator = 36,
        VideoSplitter = 37,
        OpsBoxConnection = 38,
        Rip = 39,
        ExecutiveDevice = 40,
        CardMachine = 41,
        PowerImage = 42,
    }
}
