/*
 * Exception subtype adding no members; catch blocks can match on its type alone.
 */
namespace ElvoRo.BusinessException;

public class WrongQrCodeException : Exception
{
}
