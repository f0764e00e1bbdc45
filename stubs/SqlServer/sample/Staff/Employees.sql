CREATE PROCEDURE RaiseSalary
    @EmployeeId int,
    @Percent numeric(5, 2),
    @NewSalary money OUT
AS
    UPDATE Employees SET Salary = Salary * (1 + @Percent / 100) WHERE EmployeeId = @EmployeeId
    SELECT @NewSalary = Salary FROM Employees WHERE EmployeeId = @EmployeeId
GO

CREATE PROCEDURE ListEmployees
AS
    SELECT EmployeeId, Name FROM Employees ORDER BY Name
GO
