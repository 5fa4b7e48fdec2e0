namespace Common.Data
{
}
