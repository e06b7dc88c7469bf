-- EvreTix back office tables
create table Admin (
    AdminID serial primary key,
    AdminName varchar(50) not null unique,
    AdminPassword char(64) not null,
    LoginCode varchar(32)
);
-- 管理员 admin，密码 admin888（SHA-256）
insert into Admin (AdminName, AdminPassword) values ('admin', encode(sha256(convert_to('admin888', 'UTF8')), 'hex'));

-- 游戏管理人
create table Users (
    UserID serial primary key,
    UserName varchar(50) not null
);

create table UserBank (
    UserID int primary key,
    BankName varchar(100),
    BankUserName varchar(50),
    BankNumber varchar(50)
);

create table Game (
    gID serial primary key,
    GameName varchar(100) not null
);

-- Rules: 此区掉单规则XML，""为未设置
create table Game_Area (
    ID serial primary key,
    gID int not null,
    AreaName varchar(100) not null,
    Rules text not null default ''
);

-- 充值订单
create table GM_Pay (
    ID serial primary key,
    GMID int not null,
    gID int,
    AreaID int,
    areaName varchar(100),
    paymentNum varchar(50) not null,
    GameUser varchar(50),
    CardNum varchar(500),
    Money numeric(18, 2) not null default 0,
    Status int not null default 0,
    IsHidden int not null default 0,
    IsSend int not null default 0,
    IsChange int not null default 0,
    PayTime timestamp not null default localtimestamp
);

-- 支付记录
create table Payment (
    ID serial primary key,
    UserID int not null,
    PaymentNum varchar(50) not null,
    MoneyTrue numeric(18, 2) not null default 0,
    Status int not null default 0,
    SuccessTime timestamp
);

-- 管理人佣金
create table GM_PayToGM (
    PT_ID serial primary key,
    UserID int not null,
    UserName varchar(50),
    almoney numeric(18, 2) not null default 0,
    nonemoney numeric(18, 2) not null default 0,
    payTime timestamp
);

-- 结算流水
create table GM_Balance (
    ID serial primary key,
    UserID int not null,
    UserName varchar(50),
    BalMoney numeric(18, 2) not null,
    BalCount int not null,
    BalTime timestamp not null,
    BalRemark text
);
