/*
 * xUnit tests for DeviceOra's lookups. Before each test the constructor inserts a camera (ID 901)
 * and three lamps (902 to 904) into PG_DEVICE through Db. Dispose deletes IDs 901 to 904
 * afterwards, so every test starts from the same four rows.
 */
using System;
using System.Collections.Generic;
using CameraDb.model;
using CameraDb.oracle;
using Xunit;

namespace CameraDb.Tests
{
    public class DeviceOraTests : IDisposable
    {
        // All fifteen columns, in the order of PG_DEVICE.
        private static readonly object[] Camera = { 901, 1, "BC-901", "T-CAM", "测试摄像机", "D-901", "摄像机", "192.0.2.101", 1, "M-901", "移动", "P1", "G1", "K12+300", "R1" };

        public DeviceOraTests()
        {
            // The camera and the first two lamps come before the lamp that getDengByDev must find,
            // so that a lost condition on type, partition or position returns one of them instead.
            Insert(Camera);
            // Partition P2, so only the partition condition keeps this lamp from matching the
            // camera in P1.
            Insert(902, 1, "BC-902", "T-LAMP-P2", "灯", "D-902", "普通荧光灯", "192.0.2.102", 0, "M-902", "固定", "P2", "G1", "K12+305", "R1");
            // Same partition but at K13+000, so only the position condition rules it out for a
            // camera at K12+300.
            Insert(903, 1, "BC-903", "T-LAMP-K13", "灯", "D-903", "普通荧光灯", "192.0.2.103", 0, "M-903", "固定", "P1", "G1", "K13+000", "R1");
            // The expected match for the camera: partition P1 at K12+310.
            Insert(904, 1, "BC-904", "T-LAMP", "灯", "D-904", "普通荧光灯", "192.0.2.104", 0, "M-904", "固定", "P1", "G1", "K12+310", "R1");
        }

        public void Dispose()
        {
            Db.Query("DELETE FROM PG_DEVICE WHERE ID BETWEEN $1 AND $2", 901, 904);
        }

        private static void Insert(params object[] values)
        {
            Db.Query("INSERT INTO PG_DEVICE VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15)", values);
        }

        private static Device At(string partition, string position)
        {
            Device device = new Device();
            device.PARTITION = partition;
            device.POSITION = position;
            return device;
        }

        [Fact]
        public void GetDeviceByAssetCodeReadsEveryColumnOrGivesNull()
        {
            DeviceOra deviceOra = new DeviceOra();
            Device d = deviceOra.getDeviceByAssetCode("T-CAM");

            Assert.Equal(Camera, new object[] { d.ID, d.ACTIVE, d.ASSETBARCODE, d.ASSETCODE, d.ASSETNAME, d.DEVCODE, d.DEVTYPE, d.IP, d.ISOPEN, d.MODBUS, d.MOME, d.PARTITION, d.PIPEGALLERY, d.POSITION, d.ROAD });
            Assert.Null(deviceOra.getDeviceByAssetCode("T-NONE"));
            // A null asset code is expected to give null as well, not an exception.
            Assert.Null(deviceOra.getDeviceByAssetCode(null));
        }

        [Fact]
        public void GetDeviceByIpFindsTheDeviceWithThatIp()
        {
            Assert.Equal("T-LAMP", new DeviceOra().getDeviceByIp("192.0.2.104").ASSETCODE);
        }

        [Fact]
        public void GetDengByDevFindsTheLampOfThePartitionNearThePositionAndThrowsOnAShortPosition()
        {
            DeviceOra deviceOra = new DeviceOra();

            Assert.Equal("T-LAMP", deviceOra.getDengByDev(At("P1", "K12+300")).ASSETCODE);
            // A position as short as K1 is expected to throw rather than to give null.
            Assert.Throws<ArgumentOutOfRangeException>(() => deviceOra.getDengByDev(At("P1", "K1")));
        }

        [Fact]
        public void GetCameraDevListListsOnlyMobileDevicesWithMlUserIdMinusOne()
        {
            List<Device> cameras = new DeviceOra().getCameraDevList();

            // Assert.Single needs the rest of PG_DEVICE to hold no other qualifying device,
            // because the list is not limited to the fixture rows.
            Device camera = Assert.Single(cameras);
            Assert.Equal("T-CAM", camera.ASSETCODE);
            // The fixture never supplies MLUSERID, so the expected -1 does not come from the
            // inserted values.
            Assert.Equal(-1, camera.MLUSERID);
        }
    }
}
