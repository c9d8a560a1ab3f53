/*
 * Tests of ScsRoomNumerator numbering the rooms of one floor, each run on the shell through
 * CadShell.Run. The Number helper builds a floor contour for the given floor in building 2 and a
 * list of new room contours, numbers them on a fresh net, and returns the rooms. The tests then
 * check the name, index, floor and building written to each room, and the cases that pad with
 * zeros, widen to four digits or leave the rooms as they were.
 */
using System.Collections.Generic;
using System.Linq;
using Galmeria.Acad;
using Galmeria.SCS;
using Galmeria.Studio.Tests.Cad;

namespace Galmeria.Studio.Tests.Scs
{
    /// <summary>
    /// The room manager's numbering (014 ScsRoomNumerator) of a floor's rooms, on the CAD stand-in that the plug-in's start (104) runs on.
    /// </summary>
    public class ScsRoomNumberingTests
    {
        /// <summary>
        /// The rooms come back in the order they were created, so room i gets the number
        /// startNumber + i on its floor; Number(3, 3, 1) yields 301, 302 and 303.
        /// </summary>
        private static List<ScsRoomContour> Number(int floorNumber, int roomCount, int startNumber)
        {
            var floor = new ScsFloorContour { RoomFloor = floorNumber, BuildingIndex = 2 };
            List<ScsRoomContour> rooms = Enumerable.Range(0, roomCount).Select(i => new ScsRoomContour()).ToList();
            new ScsRoomNumerator(AcadNet.NewNet()).NumberFloorRooms(floor, rooms, startNumber);
            return rooms;
        }

        [Fact]
        public void ThreeRoomsOfAFloorAreNumberedAfterTheFloorFromTheStartNumber()
        {
            CadShell.Run(studio =>
            {
                List<ScsRoomContour> rooms = Number(3, 3, 1);

                Assert.Equal(new[] { "301", "302", "303" }, rooms.Select(r => r.RoomName));
                Assert.Equal(new[] { 301d, 302d, 303d }, rooms.Select(r => r.RoomIndexD));
                Assert.All(rooms, r => Assert.Equal(3, r.RoomFloor));
                Assert.All(rooms, r => Assert.Equal(2, r.BuildingIndex));
                // The contour's name is the room name followed by one space.
                Assert.Equal("301 ", rooms[0].ContourName);
            });
        }

        [Fact]
        public void TheGroundFloorPadsWithZerosLongFloorsTakeFourDigitsAndAFloorPast1000IsLeftAlone()
        {
            CadShell.Run(studio =>
            {
                // On floor 0 the floor digit stays as a leading zero, so room 1 becomes "001".
                Assert.Equal(new[] { "001", "002", "003" }, Number(0, 3, 1).Select(r => r.RoomName));
                // 99 + 3 rooms run past 100, so the floor's numbers get four digits.
                Assert.Equal(new[] { "3099", "3100", "3101" }, Number(3, 3, 99).Select(r => r.RoomName));
                // Starting at 999, the three rooms would need numbers of 1000 and above; the test
                // expects no field to be set, so floor and index stay 0 and the name stays what a
                // new contour has.
                List<ScsRoomContour> untouched = Number(3, 3, 999);
                Assert.All(untouched, r => Assert.Equal(0, r.RoomFloor));
                Assert.All(untouched, r => Assert.Equal(0d, r.RoomIndexD));
                Assert.Equal(new ScsRoomContour().RoomName, untouched[0].RoomName);
            });
        }
    }
}
