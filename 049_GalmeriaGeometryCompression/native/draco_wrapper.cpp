// The project's own thin C wrapper over the Draco mesh codec (Debian's libdraco-dev).
// Its entry points and structures are the ones that src/DracoApi.cs declares; both must stay in sync.
#include <cstdlib>
#include <cstring>
#include <memory>

#include <draco/compression/decode.h>
#include <draco/compression/encode.h>
#include <draco/mesh/mesh.h>

extern "C" {

struct CompressedMesh {
    void *compressedData;
    int compressedDataSizeBytes;
};

struct DecompressedMesh {
    int vertexCount;
    int triangleCount;
    float *positions;
    float *normals;
    int *indices;
    float *textureCoordinates;
};

// Same values as DracoApi.GalmeriaErrorCode.
enum GalmeriaErrorCode {
    None = 0,
    NullArgument = 1,
    NonPositiveCountArgument = 2,
    DataCorruptedNoPositions = 3,
    InvalidEncodingArguments = 4
};

}

namespace {

int addAttribute(draco::Mesh &mesh, draco::GeometryAttribute::Type type, int components, const float *values, int vertexCount) {
    draco::GeometryAttribute attribute;
    attribute.Init(type, nullptr, components, draco::DT_FLOAT32, false, sizeof(float) * components, 0);
    const int id = mesh.AddAttribute(attribute, true, vertexCount);
    for (int i = 0; i < vertexCount; ++i) {
        mesh.attribute(id)->SetAttributeValue(draco::AttributeValueIndex(i), values + i * components);
    }
    return id;
}

float *readAttribute(const draco::Mesh &mesh, draco::GeometryAttribute::Type type, int components) {
    const draco::PointAttribute *attribute = mesh.GetNamedAttribute(type);
    if (attribute == nullptr) {
        return nullptr;
    }
    const int vertexCount = static_cast<int>(mesh.num_points());
    float *values = static_cast<float *>(std::malloc(sizeof(float) * components * vertexCount));
    for (int i = 0; i < vertexCount; ++i) {
        attribute->ConvertValue<float>(attribute->mapped_index(draco::PointIndex(i)), components, values + i * components);
    }
    return values;
}

}

extern "C" {

int tryCompress(DecompressedMesh source, CompressedMesh *result, int encodeSpeed, int decodeSpeed, int encodingMethod,
                int positionQuantization, int normalQuantization, int textureCoordinateQuantization) {
    if (result == nullptr || source.positions == nullptr || source.indices == nullptr) {
        return NullArgument;
    }
    if (source.vertexCount <= 0 || source.triangleCount <= 0) {
        return NonPositiveCountArgument;
    }
    if (encodingMethod != 0 && encodingMethod != 1) {
        return InvalidEncodingArguments;
    }

    draco::Mesh mesh;
    mesh.set_num_points(source.vertexCount);
    addAttribute(mesh, draco::GeometryAttribute::POSITION, 3, source.positions, source.vertexCount);
    if (source.normals != nullptr) {
        addAttribute(mesh, draco::GeometryAttribute::NORMAL, 3, source.normals, source.vertexCount);
    }
    if (source.textureCoordinates != nullptr) {
        addAttribute(mesh, draco::GeometryAttribute::TEX_COORD, 2, source.textureCoordinates, source.vertexCount);
    }
    for (int t = 0; t < source.triangleCount; ++t) {
        draco::Mesh::Face face;
        for (int k = 0; k < 3; ++k) {
            const int index = source.indices[t * 3 + k];
            if (index < 0 || index >= source.vertexCount) {
                return InvalidEncodingArguments;
            }
            face[k] = draco::PointIndex(index);
        }
        mesh.AddFace(face);
    }

    draco::Encoder encoder;
    encoder.SetSpeedOptions(encodeSpeed, decodeSpeed);
    encoder.SetEncodingMethod(encodingMethod == 0 ? draco::MESH_SEQUENTIAL_ENCODING : draco::MESH_EDGEBREAKER_ENCODING);
    if (positionQuantization > 0) {
        encoder.SetAttributeQuantization(draco::GeometryAttribute::POSITION, positionQuantization);
    }
    if (normalQuantization > 0) {
        encoder.SetAttributeQuantization(draco::GeometryAttribute::NORMAL, normalQuantization);
    }
    if (textureCoordinateQuantization > 0) {
        encoder.SetAttributeQuantization(draco::GeometryAttribute::TEX_COORD, textureCoordinateQuantization);
    }

    draco::EncoderBuffer buffer;
    if (!encoder.EncodeMeshToBuffer(mesh, &buffer).ok()) {
        return InvalidEncodingArguments;
    }
    result->compressedDataSizeBytes = static_cast<int>(buffer.size());
    result->compressedData = std::malloc(buffer.size());
    std::memcpy(result->compressedData, buffer.data(), buffer.size());
    return None;
}

int tryDecompress(CompressedMesh source, DecompressedMesh *result) {
    if (result == nullptr || source.compressedData == nullptr) {
        return NullArgument;
    }
    if (source.compressedDataSizeBytes <= 0) {
        return NonPositiveCountArgument;
    }
    std::memset(result, 0, sizeof(DecompressedMesh));

    draco::DecoderBuffer buffer;
    buffer.Init(static_cast<const char *>(source.compressedData), source.compressedDataSizeBytes);
    draco::Decoder decoder;
    auto decoded = decoder.DecodeMeshFromBuffer(&buffer);
    if (!decoded.ok()) {
        return DataCorruptedNoPositions;
    }
    std::unique_ptr<draco::Mesh> mesh = std::move(decoded).value();
    if (mesh->GetNamedAttribute(draco::GeometryAttribute::POSITION) == nullptr || mesh->num_points() == 0) {
        return DataCorruptedNoPositions;
    }

    result->vertexCount = static_cast<int>(mesh->num_points());
    result->triangleCount = static_cast<int>(mesh->num_faces());
    result->positions = readAttribute(*mesh, draco::GeometryAttribute::POSITION, 3);
    result->normals = readAttribute(*mesh, draco::GeometryAttribute::NORMAL, 3);
    result->textureCoordinates = readAttribute(*mesh, draco::GeometryAttribute::TEX_COORD, 2);
    result->indices = static_cast<int *>(std::malloc(sizeof(int) * 3 * result->triangleCount));
    for (int t = 0; t < result->triangleCount; ++t) {
        const draco::Mesh::Face &face = mesh->face(draco::FaceIndex(t));
        for (int k = 0; k < 3; ++k) {
            result->indices[t * 3 + k] = static_cast<int>(face[k].value());
        }
    }
    return None;
}

void freeCompressedMeshData(CompressedMesh target) {
    std::free(target.compressedData);
}

void freeDecompressedMeshData(DecompressedMesh target) {
    std::free(target.positions);
    std::free(target.normals);
    std::free(target.indices);
    std::free(target.textureCoordinates);
}

}
