public enum ELEMENT_TYPE
{
    typeText,
    typeImage
}
