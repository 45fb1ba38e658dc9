/*
 * A3 packet type that takes all its behaviour from the base Configuration2Card.
 */
namespace Ralsaza.RegistreraConfig.Protocol.A3
{
    class Configuration2Card : Base.Configuration2Card
    {
    }
}
