-- Sample store for the stand-in database: start.sh loads it after src/App_Data/schema.sql.
-- Sign-in: user clerk, password scan1 (stored in the users table's own form, keyed by the user name).
INSERT INTO users VALUES (1, 'clerk', '×ÑÉä¡');

INSERT INTO wrlessmenu (id_wrless, name, type, value) VALUES
  (1, 'MAINMESSAGE', 'MESSAGE', 'Welcome to the store scanner'),
  (2, 'Item Check', 'LINK', 'ItemChk.aspx'),
  (3, 'Label Check', 'LINK', 'QueueLabel.aspx'),
  (4, 'Count with List', 'LINK', 'ChooseGroup.aspx'),
  (5, 'Count by Entry', 'LINK', 'ChooseGroupEnter.aspx'),
  (6, 'Count by Scan', 'LINK', 'ChooseGroupScan.aspx'),
  (7, 'Serial Verify', 'LINK', 'ChooseSerialGroup.aspx'),
  (8, 'Register', 'LINK', 'EnterItems.aspx'),
  (9, 'Receiving', 'LINK', 'Recvg.aspx'),
  (10, 'Receiving by Scan', 'LINK', 'RecvgScan.aspx'),
  (11, 'Receive One Page', 'LINK', 'Receive.aspx'),
  (12, 'Receive One Page by Scan', 'LINK', 'ReceiveScan.aspx');

INSERT INTO season VALUES (1, 'Fall 2026'), (2, 'Spring 2027');

INSERT INTO item (id_item, itemcode, desc1, desc2, style, class, size, color, mfg, price1, disc1, retail, qoh,
  onordqty, commitqty, taxcode, labeltype, vendor, xref, id_xref, id_season, id_serialg, itemudfd1) VALUES
  (1, '1001', 'Hunting Boot', 'Size 10', 'HB10', 'FOOT', '10', 'Brown', 'Acme', 89.99, 10, 99.99, 12, 6, 1, 'T', 'SHELF', 'ACME', 'AC-1001', 1, 1, 0, '2026-03-15'),
  (2, '1002', 'Wool Socks', '12" Tall', 'WS12', 'FOOT', 'L', 'Grey', 'Bayou', 12.5, 0, 12.5, 40, 0, 0, 'T', 'PEG', 'BAYOU', 'BS-SOCK', 3, 2, 0, NULL),
  (3, '2001', 'Rifle .308', 'Bolt Action', 'R308', 'GUNS', '', 'Black', 'Zephyr', 899, 0, 899, 3, 1, 0, 'T', 'TAG', 'ZEPHYR', 'ZR-308', 2, 1, 1, NULL),
  (4, '3001', 'Gun Oil', '4 oz', 'GO4', 'ACC', '', '', 'Acme', 6.25, 0.25, 6.25, 24, 0, 0, 'T', 'SHELF', 'ACME', '', 0, 2, 0, NULL);
INSERT INTO itemcode VALUES (1, '1001'), (1, 'UPC0001001'), (2, '1002'), (3, '2001'), (4, '3001');

INSERT INTO vendor VALUES (1, 'ACME', 'Acme', 'Outdoor'), (2, 'BAYOU', '', 'Bayou Supply'), (3, 'ZEPHYR', 'Zephyr', 'Arms');
INSERT INTO xref VALUES (1, 1, 'ACME', 'AC-1001', 1, 12, 45), (2, 3, 'ZEPHYR', 'ZR-308', 1, 1, 600),
  (3, 2, 'BAYOU', 'BS-SOCK', 6, 1, 5.25);

INSERT INTO count VALUES (1, 'Footwear', 'FOOT', 1), (2, 'Accessories', 'ACC', 0);
INSERT INTO countdetail VALUES
  (1, 1, 1, '1001', 'Hunting Boot', 'Size 10', 'HB10', 'FOOT', 89.99, 10, 0, 0),
  (2, 1, 2, '1002', 'Wool Socks', '12" Tall', 'WS12', 'FOOT', 12.5, 38, 4, 1),
  (3, 2, 2, '1002', 'Wool Socks', '12" Tall', 'WS12', 'FOOT', 12.5, 38, 0, 0),
  (4, 2, 3, '2001', 'Rifle .308', 'Bolt Action', 'R308', 'GUNS', 899, 2, 0, 0);

INSERT INTO serialgroup VALUES (1, 'Rifles'), (2, 'Handguns');
INSERT INTO serialverify VALUES
  (1, 1, 1, 101, 'SN-101', '2001', 'Rifle .308', 'Bolt Action', 0, 0, '2026-01-10'),
  (2, 1, 2, 102, 'SN-102', '2001', 'Rifle .308', 'Bolt Action', 1, 0, '2026-06-01'),
  (3, 1, 3, 103, 'SN-103', '2001', 'Rifle .308', 'Bolt Action', 0, 1, '2026-02-01'),
  (4, 2, 4, 201, 'SN-201', '5001', 'Pistol 9mm', 'Compact', 0, 0, '2026-01-10');
INSERT INTO serial VALUES (1, 1, 101, '2026-01-10'), (2, 1, 102, '2026-06-01'), (3, 1, 103, '2026-02-01'),
  (4, 2, 201, '2026-01-10');

INSERT INTO asnctlg VALUES (1, 1, 'ACME', 'PO1001', 'R-1', 'INV-1');
INSERT INTO asndtl VALUES (1, 1, 1, 1, 'AC-1001', '1001', 'Hunting Boot', 'Size 10', 'HB10', 2, 12, 1, 45,
  '2026-12-01', '2026-12-01');

INSERT INTO RecvItemFields VALUES ('Item', 'itemcode', 1, 1), ('Desc', 'desc1', 1, 2), ('Cross Ref', 'xref', 1, 3),
  ('QOH', 'qoh', 1, 4), ('Season', 'season', 1, 5), ('Style', 'style', 0, 6);
INSERT INTO ItemChkFields VALUES ('Item', 'itemcode', 1, 1), ('Desc', 'desc1', 1, 2), ('Price', 'price1', 1, 3),
  ('Season', 'season', 1, 4), ('Date 1', 'itemudfd1', 1, 5), ('Date 2', 'itemudfd2', 1, 6), ('QOH', 'qoh', 0, 7);
