/*
 * Stand-in for the native XBOXSupport32 / XBOXSupport64 library that
 * src/MCCToolChest/MCSBCode/XBOXCompression.cs calls through P/Invoke (Compress, Decompress,
 * Release). The original library can't be had. This one compresses with the system's zlib, so
 * XBOXCompression.DoCompress and DoDecompress round-trip, but its output is zlib data, not the
 * console's own compression format. Built as libXBOXSupport64.so next to MCCToolChest.dll
 * (see the BuildXBOXSupport target in src/MCCToolChest.csproj); needs gcc and zlib1g-dev.
 */
#include <stdlib.h>
#include <zlib.h>

void Compress(const unsigned char *inArray, int inSize, unsigned char **outArray, int *outSize)
{
    uLongf length = compressBound((uLong)inSize);
    unsigned char *buffer = malloc(length);
    *outArray = NULL;
    *outSize = 0;
    if (buffer == NULL)
        return;
    if (compress2(buffer, &length, inArray, (uLong)inSize, Z_BEST_COMPRESSION) != Z_OK)
    {
        free(buffer);
        return;
    }
    *outArray = buffer;
    *outSize = (int)length;
}

/* The decompressed size is not passed in, so the output buffer grows until the stream ends. */
void Decompress(const unsigned char *inArray, int inSize, unsigned char **outArray, int *outSize)
{
    z_stream stream = {0};
    size_t capacity = (size_t)inSize * 4 + 1024;
    unsigned char *buffer = malloc(capacity);
    int result = Z_OK;
    *outArray = NULL;
    *outSize = 0;
    if (buffer == NULL || inflateInit(&stream) != Z_OK)
    {
        free(buffer);
        return;
    }
    stream.next_in = (unsigned char *)inArray;
    stream.avail_in = (uInt)inSize;
    while (result == Z_OK)
    {
        if (stream.total_out == capacity)
        {
            unsigned char *bigger = realloc(buffer, capacity * 2);
            if (bigger == NULL)
                break;
            buffer = bigger;
            capacity *= 2;
        }
        stream.next_out = buffer + stream.total_out;
        stream.avail_out = (uInt)(capacity - stream.total_out);
        result = inflate(&stream, Z_NO_FLUSH);
        if (result == Z_BUF_ERROR && stream.avail_out > 0)
            break;
        if (result == Z_BUF_ERROR)
            result = Z_OK;
    }
    inflateEnd(&stream);
    if (result != Z_STREAM_END)
    {
        free(buffer);
        return;
    }
    *outArray = buffer;
    *outSize = (int)stream.total_out;
}

void Release(unsigned char **array)
{
    free(*array);
    *array = NULL;
}
