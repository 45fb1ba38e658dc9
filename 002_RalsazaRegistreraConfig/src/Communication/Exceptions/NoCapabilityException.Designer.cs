namespace Ralsaza.RegistreraConfig.Communication.Exceptions {
}
