-- Sample devices for the example: two mobile cameras, lamps in two partitions and a fan.
INSERT INTO PG_DEVICE (ID, ACTIVE, ASSETBARCODE, ASSETCODE, ASSETNAME, DEVCODE, DEVTYPE, IP, ISOPEN, MODBUS, MOME, PARTITION, PIPEGALLERY, POSITION, ROAD) VALUES
(1, 1, 'BC-0001', 'CAM-001', '1号摄像机', 'D-0001', '摄像机', '192.0.2.11', 1, '1', '移动', '一区', '综合舱', 'K12+300', '东路'),
(2, 1, 'BC-0002', 'CAM-002', '2号摄像机', 'D-0002', '摄像机', '192.0.2.12', 1, '2', '移动', '二区', '综合舱', 'K15+100', '东路'),
(3, 1, 'BC-0003', 'LAMP-001', '1号照明', 'D-0003', '普通荧光灯', '192.0.2.21', 0, '3', '固定', '一区', '综合舱', 'K12+310', '东路'),
(4, 1, 'BC-0004', 'LAMP-002', '2号照明', 'D-0004', '普通荧光灯', '192.0.2.22', 0, '4', '固定', '二区', '综合舱', 'K15+120', '东路'),
(5, 1, 'BC-0005', 'FAN-001', '1号风机', 'D-0005', '风机', '192.0.2.31', 0, '5', '固定', '一区', '综合舱', 'K12+320', '东路');
