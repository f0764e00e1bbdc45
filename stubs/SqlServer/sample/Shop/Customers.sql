CREATE PROCEDURE dbo.FindCustomer
    @Name nvarchar(50),
    @Found bit OUTPUT,
    @Email nvarchar(100) OUTPUT
AS
    SELECT @Email = Email FROM Customers WHERE Name = @Name
    SET @Found = @@ROWCOUNT
GO
