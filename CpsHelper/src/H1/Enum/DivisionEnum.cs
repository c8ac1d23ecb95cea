/*
 * Divisor constants; E_DIVISION_Q1611 and E_DIVISION_11 share 1024, so a value of 1024 matches
 * both names.
 */
namespace CpsHelper.Spec.H1.Enum;

public enum DivisionEnum
{
    E_DIVISION_1 = 1,
    E_DIVISION_2 = 2,
    E_DIVISION_16 = 16,
    E_DIVISION_48 = 48,
    E_DIVISION_6 = 64,
    E_DIVISION_8 = 256,
    E_DIVISION_Q1611 = 1024, //解析用的div  
    E_DIVISION_Q1612 = 2048, //解析用的div  
    E_DIVISION_10 = 512,  //mdc1200的时候用  
    E_DIVISION_11 = 1024,  //非mdc1200用  
}
