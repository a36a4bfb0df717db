namespace EvvaTo
{
}
