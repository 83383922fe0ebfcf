-- The configuration file's tables. DatabaseManager runs this script each time it opens a file,
-- so every statement must leave an existing file as it is.

CREATE TABLE IF NOT EXISTS Configuration (
    ConfigurationID INTEGER PRIMARY KEY,
    HostDeviceID INTEGER,
    Major INTEGER,
    Minor INTEGER,
    Revision INTEGER,
    Build INTEGER,
    AppVersion TEXT
);

CREATE TABLE IF NOT EXISTS DeviceType (
    DeviceTypeID INTEGER PRIMARY KEY,
    Model INTEGER,
    Name TEXT
);

CREATE TABLE IF NOT EXISTS Device (
    DeviceID INTEGER PRIMARY KEY,
    DeviceTypeID INTEGER,
    ParentDeviceID INTEGER,
    PortNumber INTEGER,
    Name TEXT
);

CREATE TABLE IF NOT EXISTS PeripheralParameter (
    PeripheralParameterID INTEGER PRIMARY KEY,
    DeviceID INTEGER,
    Peripheral INTEGER,
    ParameterKey INTEGER,
    Value TEXT
);

CREATE TABLE IF NOT EXISTS DeviceControl (
    DeviceControlID INTEGER PRIMARY KEY,
    DeviceID INTEGER,
    DeviceControlTypeID INTEGER,
    Mode INTEGER,
    Sequence INTEGER
);

CREATE TABLE IF NOT EXISTS Control (
    ControlID INTEGER PRIMARY KEY,
    DeviceControlID INTEGER,
    ControlType INTEGER,
    GroupNumber INTEGER,
    Name TEXT,
    TypeName TEXT,
    ReadOnly INTEGER,
    Sequence INTEGER
);

CREATE TABLE IF NOT EXISTS ControlParameter (
    ControlParameterID INTEGER PRIMARY KEY,
    ControlID INTEGER,
    ControlParameterTypeID INTEGER,
    Name TEXT,
    Value TEXT,
    PeripheralParameterID INTEGER,
    LinkedControlID INTEGER,
    ActiveLinkID INTEGER,
    Resource TEXT
);

CREATE TABLE IF NOT EXISTS ControlSelection (
    ControlSelectionID INTEGER PRIMARY KEY,
    ControlID INTEGER,
    Name TEXT,
    Sequence INTEGER
);

CREATE TABLE IF NOT EXISTS RouteTable (
    RouteIndex INTEGER PRIMARY KEY,
    Value INTEGER,
    Persistent INTEGER
);

CREATE TABLE IF NOT EXISTS XBusChannel (
    Channel INTEGER,
    Direction INTEGER,
    PRIMARY KEY (Channel, Direction)
);

-- processing

CREATE TABLE IF NOT EXISTS Block (
    BlockID INTEGER PRIMARY KEY,
    ParentBlockID INTEGER,
    BlockTypeID INTEGER,
    DeviceID INTEGER,
    AudioPortID INTEGER,
    Name TEXT,
    X REAL,
    Y REAL
);

CREATE TABLE IF NOT EXISTS Node (
    NodeID INTEGER PRIMARY KEY,
    BlockID INTEGER,
    NodeTypeID INTEGER,
    GroupSequence INTEGER
);

CREATE TABLE IF NOT EXISTS Branch (
    BranchID INTEGER PRIMARY KEY,
    ParentBranchID INTEGER,
    InputNodeID INTEGER,
    OutputNodeID INTEGER,
    Visible INTEGER
);

CREATE TABLE IF NOT EXISTS Vertex (
    BranchID INTEGER,
    Sequence INTEGER,
    X REAL,
    Y REAL,
    PRIMARY KEY (BranchID, Sequence)
);

-- web pages
CREATE TABLE IF NOT EXISTS Web (
    WebID INTEGER PRIMARY KEY,
    DefaultWebPageID INTEGER,
    ACEnabled INTEGER
);

CREATE TABLE IF NOT EXISTS WebContent (
    WebContentID INTEGER PRIMARY KEY,
    Subdirectory TEXT,
    Filename TEXT,
    WebContentType INTEGER,
    Data BLOB
);

CREATE TABLE IF NOT EXISTS WebPage (
    WebPageID INTEGER PRIMARY KEY,
    Name TEXT,
    WebContentID INTEGER
);

CREATE TABLE IF NOT EXISTS WebElement (
    WebElementID INTEGER PRIMARY KEY,
    WebPageID INTEGER,
    WebElementTypeID INTEGER,
    Sequence INTEGER
);

CREATE TABLE IF NOT EXISTS WebElementProperty (
    WebElementPropertyID INTEGER PRIMARY KEY,
    WebElementID INTEGER,
    WebElementPropertyTypeID INTEGER,
    Data TEXT
);

CREATE TABLE IF NOT EXISTS UserGroup (
    UserGroupID INTEGER PRIMARY KEY,
    Name TEXT,
    Everyone INTEGER
);

CREATE TABLE IF NOT EXISTS User (
    UserID INTEGER PRIMARY KEY,
    Name TEXT,
    Code TEXT
);

CREATE TABLE IF NOT EXISTS UserGroupMember (
    UserGroupID INTEGER,
    UserID INTEGER,
    PRIMARY KEY (UserGroupID, UserID)
);

-- A new file's web, once: the access settings' content (content 1, type AC), the group of
-- everyone with its user, whose code is the access code (empty until access control is on).
INSERT INTO WebContent (WebContentID, Filename, WebContentType) SELECT 1, 'web.cfg', 1 WHERE NOT EXISTS (SELECT 1 FROM Web);
INSERT INTO UserGroup (UserGroupID, Name, Everyone) SELECT 1, 'Everyone', 1 WHERE NOT EXISTS (SELECT 1 FROM Web);
INSERT INTO User (UserID, Name, Code) SELECT 1, 'Everyone', '' WHERE NOT EXISTS (SELECT 1 FROM Web);
INSERT INTO Web (WebID, ACEnabled) SELECT 1, 0 WHERE NOT EXISTS (SELECT 1 FROM Web);

-- presets
CREATE TABLE IF NOT EXISTS Preset (
    PresetID INTEGER PRIMARY KEY,
    Name TEXT,
    Priority INTEGER
);

CREATE TABLE IF NOT EXISTS PresetMember (
    PresetID INTEGER,
    ControlID INTEGER,
    Value TEXT,
    PRIMARY KEY (PresetID, ControlID)
);

-- links; a link's participants in the order they joined it (Sequence runs across the links, so
-- that a parameter's links come back in the order it joined them)
CREATE TABLE IF NOT EXISTS Link (
    LinkID INTEGER PRIMARY KEY,
    Name TEXT,
    Priority INTEGER,
    Selector INTEGER
);

CREATE TABLE IF NOT EXISTS LinkParticipant (
    Sequence INTEGER PRIMARY KEY,
    LinkID INTEGER,
    ControlParameterID INTEGER
);
