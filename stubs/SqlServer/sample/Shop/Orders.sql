CREATE PROCEDURE [dbo].[AddOrder]
    @CustomerId int,
    @OrderDate datetime,
    @Total decimal(10, 2),
    @Notes varchar(200) = NULL,
    @OrderId int OUTPUT
AS
    INSERT INTO Orders (CustomerId, OrderDate, Total, Notes) VALUES (@CustomerId, @OrderDate, @Total, @Notes)
    SET @OrderId = SCOPE_IDENTITY()
GO

CREATE PROCEDURE GetOrder @OrderId int
AS
    SELECT * FROM Orders WHERE OrderId = @OrderId
GO
