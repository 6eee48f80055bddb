-- The WareHouse database as it stood at the migration EmptyWarehouseMigration: run it, then
-- apply the migrations (Update-Database, or DbMigrator with Migrations.Configuration).
if (schema_id(N'WareHouse') is null) exec(N'create schema [WareHouse]');
GO
create table [WareHouse].[Actions] (
    [ActionId] [int] not null identity,
    [ActionNameEn] [varchar](100) not null,
    [ActionNameAr] [nvarchar](200) not null,
    [PageAuthorizeId_FK] [int] not null,
    primary key ([ActionId])
);
create table [WareHouse].[BackupDatas] (
    [BackupID] [int] not null identity,
    [UserId] [int] null,
    [BackupName] [nvarchar](max) null,
    [BackupSize] [nvarchar](max) null,
    [NoDownload] [int] not null,
    [Datetime] [datetime] not null,
    primary key ([BackupID])
);
create table [WareHouse].[DamageOrders] (
    [DamageOrderId] [bigint] not null identity,
    [DamageOrderDate] [date] not null,
    [DamageOrderRequestDate] [datetime] not null,
    [DamageOrderName] [nvarchar](max) null,
    primary key ([DamageOrderId])
);
create table [WareHouse].[DamageOrderItems] (
    [DamageOrderId_FK] [bigint] not null,
    [ItemsId_FK] [bigint] not null,
    [StockId_FK] [int] not null,
    [DamageOrderQuantity] [int] not null,
    primary key ([DamageOrderId_FK], [ItemsId_FK], [StockId_FK])
);
create table [WareHouse].[Extensions] (
    [ExtensionID] [int] not null identity,
    [Name] [nvarchar](50) null,
    primary key ([ExtensionID])
);
create table [WareHouse].[HistoryLogins] (
    [HistoryLoginID] [int] not null identity,
    [UserID] [int] not null,
    [Login] [datetime] not null,
    [BrowserName] [nvarchar](max) null,
    [DeviceName] [nvarchar](max) null,
    [OSName] [nvarchar](max) null,
    primary key ([HistoryLoginID])
);
create table [WareHouse].[ItemCategories] (
    [CategoryId] [bigint] not null identity,
    [CategoryCode] [varchar](8) not null,
    [CategoryNameEn] [varchar](100) not null,
    [CategoryNameAr] [nvarchar](200) not null,
    primary key ([CategoryId])
);
create table [WareHouse].[Items] (
    [ItemsId] [bigint] not null identity,
    [CategoryId_FK] [bigint] not null,
    [ItemsCode] [varchar](16) not null,
    [ItemsName] [nvarchar](max) null,
    [ItemBoxQuantity] [int] not null,
    [ItemNote] [nvarchar](max) null,
    [ItemSpecification] [nvarchar](max) null,
    primary key ([ItemsId])
);
create table [WareHouse].[MaintenanceOrders] (
    [MaintenanceOrderId] [bigint] not null identity,
    [MaintenanceOrderDate] [date] not null,
    [MaintenanceOrderiRequestDate] [datetime] not null,
    [MaintenanceOrderName] [nvarchar](max) null,
    primary key ([MaintenanceOrderId])
);
create table [WareHouse].[MaintenanceOrderItems] (
    [MaintenanceOrderId_FK] [bigint] not null,
    [ItemsId_FK] [bigint] not null,
    [StockId_From_FK] [int] not null,
    [StockId_To_FK] [int] not null,
    [MaintenanceOrderQuantity] [int] not null,
    primary key ([MaintenanceOrderId_FK], [ItemsId_FK], [StockId_From_FK], [StockId_To_FK])
);
create table [WareHouse].[ModuleCategories] (
    [ModuleCategoryId] [int] not null identity,
    [ModuleId_FK] [int] null,
    [ModuleCategoryNo] [int] not null,
    [ModuleCategoryNameEn] [varchar](100) not null,
    [ModuleCategoryNameAr] [nvarchar](200) not null,
    [ModuleCategoryIcon] [varbinary](8000) null,
    [ModuleCategoryArgb] [int] not null,
    primary key ([ModuleCategoryId])
);
create table [WareHouse].[Modules] (
    [ModuleId] [int] not null identity,
    [ModuleNameEn] [varchar](100) not null,
    [ModuleNameAr] [nvarchar](200) not null,
    primary key ([ModuleId])
);
create table [WareHouse].[PageAuthorizes] (
    [PageAuthorizeId] [int] not null identity,
    [ModuleCategoryId_FK] [int] not null,
    [PageAuthorizeOrderNo] [int] not null,
    [PageAuthorizeNameEn] [varchar](100) not null,
    [PageAuthorizeNameAr] [nvarchar](200) not null,
    [PageAuthorizeIcon] [varbinary](8000) null,
    [PageAuthorizeUrl] [varchar](100) not null,
    [Roles_RoleId] [int] null,
    primary key ([PageAuthorizeId])
);
create table [WareHouse].[RecievedFromMaintances] (
    [RecievedFromMaintanceId] [bigint] not null identity,
    [MaintenanceOrderId] [bigint] not null,
    [RecievedFromMaintanceDate] [date] not null,
    [RecievedFromMaintanceRequestDate] [datetime] not null,
    [RecievedFromMaintanceName] [nvarchar](max) null,
    primary key ([RecievedFromMaintanceId])
);
create table [WareHouse].[RecievedFromMaintanceItems] (
    [RecievedFromMaintanceId_FK] [bigint] not null,
    [ItemsId_FK] [bigint] not null,
    [RecievedMaintanceStockId_From_FK] [int] not null,
    [RecievedMaintanceStockId_To_FK] [int] not null,
    [RecievedFromMaintanceItemsQuantity] [int] not null,
    primary key ([RecievedFromMaintanceId_FK], [ItemsId_FK], [RecievedMaintanceStockId_From_FK], [RecievedMaintanceStockId_To_FK])
);
create table [WareHouse].[Roles] (
    [RoleId] [int] not null identity,
    [RoleNameEn] [varchar](100) not null,
    [RoleNameAr] [nvarchar](200) not null,
    [RoleArgb] [int] not null,
    [RoleDiscription] [nvarchar](max) null,
    [Actions_ActionId] [int] null,
    primary key ([RoleId])
);
create table [WareHouse].[StockEmployees] (
    [StockEmployeesId] [int] not null identity,
    [StockId_FK] [int] not null,
    primary key ([StockEmployeesId])
);
create table [WareHouse].[StockItems] (
    [ItemsId_FK] [bigint] not null,
    [StockId_FK] [int] not null,
    [StockItemsQuantity] [int] not null,
    primary key ([ItemsId_FK], [StockId_FK])
);
create table [WareHouse].[Stocks] (
    [StockId] [int] not null identity,
    [StockCode] [int] not null,
    [StockNameEn] [varchar](100) not null,
    [StockNameAr] [nvarchar](200) not null,
    [StockIsActive] [bit] not null,
    [StockTypeId_FK] [int] not null,
    [PlaceId_FK] [int] not null,
    primary key ([StockId])
);
create table [WareHouse].[StockTypes] (
    [StockTypesId] [int] not null identity,
    [StockTypesNameEn] [varchar](100) not null,
    [StockTypesNameAr] [nvarchar](200) not null,
    primary key ([StockTypesId])
);
create table [WareHouse].[SupplyOrders] (
    [SupplyOrderId] [bigint] not null identity,
    [RecievedId_FK] [int] null,
    [SupplyOrderDate] [date] not null,
    [SupplyOrderRequestDate] [datetime] not null,
    [SupplyOrderName] [nvarchar](max) null,
    primary key ([SupplyOrderId])
);
create table [WareHouse].[SupplyOrderItems] (
    [SupplyOrderId_FK] [bigint] not null,
    [ItemsId_FK] [bigint] not null,
    [StockId_FK] [int] not null,
    primary key ([SupplyOrderId_FK], [ItemsId_FK], [StockId_FK])
);
create table [WareHouse].[TransformPermissions] (
    [TransformPermissionId] [bigint] not null identity,
    [StockId_From_FK] [int] not null,
    [TransformPermissionDate] [date] not null,
    [TransformPermissionRequestDate] [datetime] not null,
    [TransformPermissionName] [nvarchar](max) null,
    primary key ([TransformPermissionId])
);
create table [WareHouse].[TransformPermissionItems] (
    [TransformPermissionId_FK] [bigint] not null,
    [ItemsId_FK] [bigint] not null,
    [StockId_FK] [int] not null,
    primary key ([TransformPermissionId_FK], [ItemsId_FK], [StockId_FK])
);
create table [WareHouse].[UserExtensions] (
    [UserExtensionsID] [int] not null identity,
    [UserID] [int] not null,
    [ExtensionID] [int] not null,
    primary key ([UserExtensionsID])
);
create table [WareHouse].[Users] (
    [UserId] [int] not null,
    [UserName] [varchar](100) not null,
    [UserPassword] [nvarchar](max) null,
    [UserIsActive] [bit] not null,
    [UserIsNew] [bit] not null,
    [UserLanguage] [bit] not null,
    [UserCreatedBy] [int] not null,
    primary key ([UserId])
);
create table [WareHouse].[UsersActions] (
    [Users_UserId] [int] not null,
    [Actions_ActionId] [int] not null,
    primary key ([Users_UserId], [Actions_ActionId])
);
create index [IX_MaintenanceOrderId] on [WareHouse].[RecievedFromMaintances]([MaintenanceOrderId]);
alter table [WareHouse].[Actions] add constraint [Actions_PageAuthorize] foreign key ([PageAuthorizeId_FK]) references [WareHouse].[PageAuthorizes]([PageAuthorizeId]);
alter table [WareHouse].[Roles] add constraint [Actions_Roles] foreign key ([Actions_ActionId]) references [WareHouse].[Actions]([ActionId]);
alter table [WareHouse].[BackupDatas] add constraint [BackupData_Users] foreign key ([UserId]) references [WareHouse].[Users]([UserId]);
alter table [WareHouse].[DamageOrderItems] add constraint [DamageOrderItems_DamageOrder] foreign key ([DamageOrderId_FK]) references [WareHouse].[DamageOrders]([DamageOrderId]);
alter table [WareHouse].[DamageOrderItems] add constraint [DamageOrderItems_Items] foreign key ([ItemsId_FK]) references [WareHouse].[Items]([ItemsId]);
alter table [WareHouse].[DamageOrderItems] add constraint [DamageOrderItems_Stocks] foreign key ([StockId_FK]) references [WareHouse].[Stocks]([StockId]);
alter table [WareHouse].[HistoryLogins] add constraint [HistoryLogin_Users] foreign key ([UserID]) references [WareHouse].[Users]([UserId]);
alter table [WareHouse].[Items] add constraint [Items_ItemCategories] foreign key ([CategoryId_FK]) references [WareHouse].[ItemCategories]([CategoryId]);
alter table [WareHouse].[MaintenanceOrderItems] add constraint [MaintenanceOrderItems_Items] foreign key ([ItemsId_FK]) references [WareHouse].[Items]([ItemsId]);
alter table [WareHouse].[MaintenanceOrderItems] add constraint [MaintenanceOrderItems_MaintenanceOrder] foreign key ([MaintenanceOrderId_FK]) references [WareHouse].[MaintenanceOrders]([MaintenanceOrderId]);
alter table [WareHouse].[ModuleCategories] add constraint [ModuleCategories_Modules] foreign key ([ModuleId_FK]) references [WareHouse].[Modules]([ModuleId]);
alter table [WareHouse].[PageAuthorizes] add constraint [PageAuthorize_ModuleCategories] foreign key ([ModuleCategoryId_FK]) references [WareHouse].[ModuleCategories]([ModuleCategoryId]);
alter table [WareHouse].[RecievedFromMaintances] add constraint [RecievedFromMaintance_MaintenanceOrder] foreign key ([MaintenanceOrderId]) references [WareHouse].[MaintenanceOrders]([MaintenanceOrderId]);
alter table [WareHouse].[RecievedFromMaintanceItems] add constraint [RecievedFromMaintanceItems_Items] foreign key ([ItemsId_FK]) references [WareHouse].[Items]([ItemsId]);
alter table [WareHouse].[RecievedFromMaintanceItems] add constraint [RecievedFromMaintanceItems_RecievedFromMaintance] foreign key ([RecievedFromMaintanceId_FK]) references [WareHouse].[RecievedFromMaintances]([RecievedFromMaintanceId]);
alter table [WareHouse].[PageAuthorizes] add constraint [Roles_PageAuthorize] foreign key ([Roles_RoleId]) references [WareHouse].[Roles]([RoleId]);
alter table [WareHouse].[StockEmployees] add constraint [StockEmployees_Stocks] foreign key ([StockId_FK]) references [WareHouse].[Stocks]([StockId]);
alter table [WareHouse].[StockItems] add constraint [StockItems_Items] foreign key ([ItemsId_FK]) references [WareHouse].[Items]([ItemsId]);
alter table [WareHouse].[StockItems] add constraint [StockItems_Stocks] foreign key ([StockId_FK]) references [WareHouse].[Stocks]([StockId]);
alter table [WareHouse].[MaintenanceOrderItems] add constraint [Stocks_MaintenanceOrderItemsfrom] foreign key ([StockId_From_FK]) references [WareHouse].[Stocks]([StockId]);
alter table [WareHouse].[MaintenanceOrderItems] add constraint [Stocks_MaintenanceOrderItemsto] foreign key ([StockId_To_FK]) references [WareHouse].[Stocks]([StockId]);
alter table [WareHouse].[RecievedFromMaintanceItems] add constraint [Stocks_RecievedMaintanceItemsFrom] foreign key ([RecievedMaintanceStockId_From_FK]) references [WareHouse].[Stocks]([StockId]);
alter table [WareHouse].[RecievedFromMaintanceItems] add constraint [Stocks_RecievedMaintanceItemsTo] foreign key ([RecievedMaintanceStockId_To_FK]) references [WareHouse].[Stocks]([StockId]);
alter table [WareHouse].[Stocks] add constraint [Stocks_StockTypes] foreign key ([StockTypeId_FK]) references [WareHouse].[StockTypes]([StockTypesId]);
alter table [WareHouse].[SupplyOrderItems] add constraint [SupplyOrderItems_Items] foreign key ([ItemsId_FK]) references [WareHouse].[Items]([ItemsId]);
alter table [WareHouse].[SupplyOrderItems] add constraint [SupplyOrderItems_Stocks] foreign key ([StockId_FK]) references [WareHouse].[Stocks]([StockId]);
alter table [WareHouse].[SupplyOrderItems] add constraint [SupplyOrderItems_SupplyOrder] foreign key ([SupplyOrderId_FK]) references [WareHouse].[SupplyOrders]([SupplyOrderId]);
alter table [WareHouse].[TransformPermissions] add constraint [TransformPermission_Stocks] foreign key ([StockId_From_FK]) references [WareHouse].[Stocks]([StockId]);
alter table [WareHouse].[TransformPermissionItems] add constraint [TransformPermissionItems_Items] foreign key ([ItemsId_FK]) references [WareHouse].[Items]([ItemsId]);
alter table [WareHouse].[TransformPermissionItems] add constraint [TransformPermissionItems_Stocks] foreign key ([StockId_FK]) references [WareHouse].[Stocks]([StockId]);
alter table [WareHouse].[TransformPermissionItems] add constraint [TransformPermissionItems_TransformPermission] foreign key ([TransformPermissionId_FK]) references [WareHouse].[TransformPermissions]([TransformPermissionId]);
alter table [WareHouse].[UserExtensions] add constraint [UserExtensions_Extensions] foreign key ([ExtensionID]) references [WareHouse].[Extensions]([ExtensionID]);
alter table [WareHouse].[UserExtensions] add constraint [UserExtensions_Users] foreign key ([UserID]) references [WareHouse].[Users]([UserId]);
alter table [WareHouse].[UsersActions] add constraint [Users_Actions_Source] foreign key ([Users_UserId]) references [WareHouse].[Users]([UserId]);
alter table [WareHouse].[UsersActions] add constraint [Users_Actions_Target] foreign key ([Actions_ActionId]) references [WareHouse].[Actions]([ActionId]);
GO
-- Places: a row with no parent is a place at the top; the rows under it are its floors, and the
-- rows under a floor are its offices.
create table [WareHouse].[Places] (
    [PlaceId] [int] not null identity,
    [PlaceName] [nvarchar](200) not null,
    [ParentPlaceId] [int] null,
    [RoomId] [int] null,
    primary key ([PlaceId])
);
alter table [WareHouse].[Places] add constraint [Places_ParentPlace] foreign key ([ParentPlaceId]) references [WareHouse].[Places]([PlaceId]);
GO
create procedure [dbo].[GetAllPlaces]
as
select [PlaceId], [PlaceName], [RoomId] from [WareHouse].[Places] where [ParentPlaceId] is null;
GO
create procedure [dbo].[GetFloorInPlace] @PlaceId int
as
select [PlaceId], [PlaceName], [RoomId] from [WareHouse].[Places] where [ParentPlaceId] = @PlaceId;
GO
create procedure [dbo].[GetOfficeInFloor] @FloorId int
as
select [PlaceId], [PlaceName], [RoomId] from [WareHouse].[Places] where [ParentPlaceId] = @FloorId;
GO
create procedure [dbo].[GetDamageData] @DamageId bigint
as
select o.[DamageOrderId], o.[DamageOrderDate], o.[DamageOrderRequestDate], o.[DamageOrderName],
    s.[StockNameAr] as [StockFromNameAr], s.[StockNameEn] as [StockFromNameEn], i.[ItemsName],
    l.[DamageOrderQuantity], l.[StockId_FK] as [StockIdFrom]
from [WareHouse].[DamageOrders] o
join [WareHouse].[DamageOrderItems] l on l.[DamageOrderId_FK] = o.[DamageOrderId]
join [WareHouse].[Items] i on i.[ItemsId] = l.[ItemsId_FK]
join [WareHouse].[Stocks] s on s.[StockId] = l.[StockId_FK]
where o.[DamageOrderId] = @DamageId;
GO
create procedure [dbo].[GetMaintenceData] @MaintenaceId bigint
as
select o.[MaintenanceOrderId], o.[MaintenanceOrderDate], o.[MaintenanceOrderiRequestDate], o.[MaintenanceOrderName],
    f.[StockNameAr] as [StockFromNameAr], f.[StockNameEn] as [StockFromNameEn],
    t.[StockNameAr] as [StockToNameAr], t.[StockNameEn] as [StockToNameEn], i.[ItemsName],
    l.[MaintenanceOrderQuantity], l.[StockId_To_FK] as [StockIdTo], l.[StockId_From_FK] as [StockIdFrom]
from [WareHouse].[MaintenanceOrders] o
join [WareHouse].[MaintenanceOrderItems] l on l.[MaintenanceOrderId_FK] = o.[MaintenanceOrderId]
join [WareHouse].[Items] i on i.[ItemsId] = l.[ItemsId_FK]
join [WareHouse].[Stocks] f on f.[StockId] = l.[StockId_From_FK]
join [WareHouse].[Stocks] t on t.[StockId] = l.[StockId_To_FK]
where o.[MaintenanceOrderId] = @MaintenaceId;
GO
create procedure [dbo].[GetRecievedData] @RecievedId bigint
as
select o.[RecievedFromMaintanceId] as [RecievedOrderId], o.[RecievedFromMaintanceDate] as [RecievedOrderDate],
    o.[RecievedFromMaintanceRequestDate] as [RecievedOrderRequestDate], o.[RecievedFromMaintanceName] as [RecievedOrderName],
    f.[StockNameAr] as [StockFromNameAr], f.[StockNameEn] as [StockFromNameEn], i.[ItemsName],
    l.[RecievedFromMaintanceItemsQuantity] as [RecievedOrderQuantity],
    l.[RecievedMaintanceStockId_From_FK] as [StockIdFrom], l.[RecievedMaintanceStockId_To_FK] as [StockIdTo]
from [WareHouse].[RecievedFromMaintances] o
join [WareHouse].[RecievedFromMaintanceItems] l on l.[RecievedFromMaintanceId_FK] = o.[RecievedFromMaintanceId]
join [WareHouse].[Items] i on i.[ItemsId] = l.[ItemsId_FK]
join [WareHouse].[Stocks] f on f.[StockId] = l.[RecievedMaintanceStockId_From_FK]
where o.[RecievedFromMaintanceId] = @RecievedId;
GO
